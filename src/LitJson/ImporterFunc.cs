#region Header
/**
 * ImporterFunc.cs
 *   Delegate definition for user-defined importer functions.
 **/
#endregion


namespace LitJson
{
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
    /// <summary>
    /// Input and result are object, so value types are boxed.
    /// </summary>
    internal delegate object ImporterFunc (object input);
}
