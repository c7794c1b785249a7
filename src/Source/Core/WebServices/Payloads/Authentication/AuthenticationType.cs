/*
 * Names the platforms an authentication can come from, with desktop as the zero default.
 */
namespace Source.Core.WebServices.Payloads.Authentication
{
	public enum AuthenticationType
	{
		desktop = 0,
		ios = 1,
		android = 2
	}
}
