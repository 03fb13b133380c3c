// Stand-in for JsonFx's JsonDeserializationException: a JSON text that could not be read, with where it failed.
using System;

namespace JsonFx.Json
{
	public class JsonDeserializationException : InvalidOperationException
	{
		readonly int line;
		readonly int column;

		internal JsonDeserializationException(string message, Exception innerException, int line, int column)
			: base(message, innerException)
		{
			this.line = line;
			this.column = column;
		}

		public void GetLineAndColumn(string source, out int line, out int col)
		{
			line = this.line;
			col = this.column;
		}
	}
}
