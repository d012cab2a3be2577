#region Header
/**
 * ExporterFunc.cs
 *   Delegate definition for user-defined exporter functions.
 **/
#endregion


namespace LitJson
{
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
    /// <summary>
    /// Untyped form takes object, so a typed exporter must be wrapped to fit it.
    /// </summary>
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
}
