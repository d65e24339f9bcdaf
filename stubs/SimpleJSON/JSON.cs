// Stand-in for SimpleJSON's JSON.Parse, handing the text to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (var doc = JsonDocument.Parse(text, options)) {
				return new JSONNode(doc.RootElement.Clone());
			}
		}
	}
}
