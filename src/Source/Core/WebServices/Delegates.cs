/*
 * Declares the callback shapes the web services share: handlers for typed responses, reports of
 * post errors with their endpoint, and redirect hooks that get a full URL, a payload and a
 * timeout; the in modifier lets a handler written for a base Response stand in for one expecting a
 * derived type.
 */
using Source.Core.WebServices.Responses;

namespace Source.Core.WebServices
{
	public delegate void ResponseHandler<in T>(T response) where T : Response;
	public delegate void PostErrorHandler(string endPoint, ErrorResponse errorResponse);
	public delegate void RedirectHandler(string fullUrl, string payload, GeneralResponseHandler handler, int timeoutMS = APIService.DefaultTimeout);
}
