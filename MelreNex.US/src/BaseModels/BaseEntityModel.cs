/*
 * Base for stored models keyed by a string UUID, which is named "gid" in JSON.
 */
using Newtonsoft.Json;
using MelreNex.US.Repository.Attributes;

namespace MelreNex.US.BaseModels
{
    public interface IBaseUuidModel : IBaseModel
    {
        string Id { get; set; }
    }

    public class BaseUuidModel : IBaseUuidModel
    {
        [PrimaryKey, Uuid]
        [JsonProperty("gid")]
        public string Id { get; set; }
    }
}
