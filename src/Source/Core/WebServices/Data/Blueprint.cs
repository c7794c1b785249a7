/*
 * Declares the sealed type BlueprintCost, which holds no data of its own.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    public sealed class BlueprintCost
    {
    } 
}
