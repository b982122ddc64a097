/*
 * Base for stored models whose integer ID is an auto-incrementing primary key.
 */
using Newtonsoft.Json;
using MelreNex.US.Repository.Attributes;

namespace MelreNex.US.BaseModels
{
    public interface IBaseAutoIncrementModel : IBaseModel
    {
        int ID { get; set; }
    }

    public class BaseAutoIncrementModel : IBaseAutoIncrementModel
    {
        /// <summary>
        /// JsonIgnore leaves the local key out of any JSON sent or received.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [JsonIgnore]
        public int ID { get; set; }
    }
}
