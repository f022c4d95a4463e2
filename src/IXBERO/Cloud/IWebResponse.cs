/*
 * A web response holding its body text and an integer code.
 */
namespace IXBERO.Cloud
{public interface IWebResponse 
	{
		string Data { get; }
		int Code { get; }
	}}
