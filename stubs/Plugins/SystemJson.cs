// Stand-in for System.Json (the Silverlight-era JSON DOM): the app names only the type.
namespace System.Json
{
    public class JsonObject
    {
    }
}
