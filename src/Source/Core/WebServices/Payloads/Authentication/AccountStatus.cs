/*
 * Lists the account states used in authentication payloads, each numbered explicitly from zero.
 */
namespace Source.Core.WebServices.Payloads.Authentication
{
	public enum AccountStatus
	{
		register = 0,
		consolidated = 1,
		existing = 2,
		current = 3
	}
}
