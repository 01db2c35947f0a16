// Stand-in for LitJson: nothing from it is called; this one type only makes `using LitJson;` resolve.
namespace LitJson
{
    /// <summary>
    /// Empty here, unlike LitJson's public JsonType with its value kinds.
    /// </summary>
    internal enum JsonType { }
}
