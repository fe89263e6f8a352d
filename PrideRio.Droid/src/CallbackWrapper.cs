/*
 * Adapts a C# Action to the Pushwoosh ICallback interface, forwarding each result to it.
 */
using System;
using Pushwoosh.Function;

namespace PrideRio.Droid
{
	class CallbackWrapper : Java.Lang.Object, ICallback
	{
		public Action<Result> Callback { get; set; }

		public void Process(Result result)
		{
			Callback(result);
		}
	}
}
