/*
 * Payload is the abstract root for request bodies. Its protected constructor means only derived
 * payload types can be created.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads
{
    public abstract class Payload
    {
        protected Payload() { }
    }
}
