/*
 * Lists two load methods: from calling code or from current code.
 */
namespace Milatix.ResourceManager
{
    public enum LoadMethod
    {
        FromCallingCode,
        FromCurrentCode
    }
}
