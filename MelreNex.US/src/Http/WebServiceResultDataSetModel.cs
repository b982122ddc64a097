using System.Collections.Generic;

namespace MelreNex.US.Http
{
    /// <summary>
    /// A list answer from the server; DataSet starts empty and WebServiceResult is never null.
    /// </summary>
    public class WebServiceResultDataSetModel<T>
    {
        public WebServiceResultDataSetModel()
        {
            WebServiceResult = new WebServiceResultModel();
            DataSet = new List<T>();
        }

        public WebServiceResultModel WebServiceResult { get; set; }
        public List<T> DataSet { get; set; }
    }
}
