/*
 * Web failure details: an error message and the underlying exception.
 */
using System;

namespace IXBERO.Cloud
{public interface IWebError
	{
		Exception InnerException { get; }
		string ErrorMessage { get; }
	}}
