/// <summary>
/// Attribute constructed with a System.Type argument; its constructor body is empty.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type)
    {
    }
}
