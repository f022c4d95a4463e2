/*
 * HTTP POST and GET with separate success and error callbacks, each taking an int and a string.
 */
using System;
using System.Collections.Generic;

namespace LanvoRix.QuanoTro
{
	public interface IHttpController
	{
		void Post(string call, byte[] body, Dictionary<string, string> headers, Action<int, string> responseHandler, Action<int, string> errorHandler);

		void Get(string call, Action<int, string> responseHandler, Action<int, string> errorHandler);
	}
}
