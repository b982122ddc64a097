/*
 * JSON body for a demo driver sign-up, with each property mapped to a camelCase key by
 * JsonProperty. Id is a nullable long, so a request can carry no id.
 */
using Newtonsoft.Json;

namespace MelreNex.Core.US.Http.Requests
{
    public class DemoDriverSignUpRequest
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }
        [JsonProperty("lastName")]
        public string LastName { get; set; }
        [JsonProperty("id")]
        public long? Id { get; set; }
        [JsonProperty("organisation")]
        public string Organisation { get; set; }
        [JsonProperty("phone")]
        public string Phone { get; set; }
        [JsonProperty("zipCode")]
        public string ZipCode { get; set; }
    }
}
