using Microsoft.AspNetCore.Http;
using Welbelio.Glow.SDK.AspAdapter;

namespace Welbelio.Glow.SDK.Firefly;

public static class AspAdapterExtensions {
	const string _key_HttpContext = "AspAdapter_HttpContext";

	/// <summary>
	/// The HttpContext view of the action context; it is made on first use and kept in the
	/// context's Items, so every call for one request returns the same instance.
	/// </summary>
	public static HttpContext GetHttpContext(this IActionContext context) {
		if (context.Items.TryGetValue(_key_HttpContext, out var existing) && existing is HttpContextWrapper wrapper)
			return wrapper;

		wrapper = new HttpContextWrapper(context);
		context.Items[_key_HttpContext] = wrapper;
		return wrapper;
	}
}
