/*
 * Pairs a web service outcome with typed data; both start non-null, Data as a fresh T, while Json
 * starts null.
 */
namespace MelreNex.US.Http
{
    public class WebServiceResultDataModel<T> where T : new()
    {
        public WebServiceResultDataModel()
        {
            WebServiceResult = new WebServiceResultModel();
            Data = new T();
        }

        public WebServiceResultModel WebServiceResult { get; set; }
        public T Data { get; set; }
        public string Json { get; set; }
    }
}
