#region Header
/**
 * WrapperFactory.cs
 *   Delegate for returning JsonWrapper instances.
 **/
#endregion


namespace LitJson
{
    /// <summary>
    /// Takes no arguments; the factory alone decides which IJsonWrapper to return.
    /// </summary>
    public delegate IJsonWrapper WrapperFactory ();
}
