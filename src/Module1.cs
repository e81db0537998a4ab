/*
 * XORs each character of a string with the low 16 bits of a key; callers from another assembly get
 * null instead.
 */
using System.Reflection;
using System.Text;

internal class Module1
{
	public static string SERT(string e, int n)
	{
		if (Assembly.GetExecutingAssembly().FullName == Assembly.GetCallingAssembly().FullName)
		{
			string text = e;
			StringBuilder stringBuilder = new StringBuilder();
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				stringBuilder.Append((char)((int)c ^ n));
				i++;
			}
			return stringBuilder.ToString();
		}
		return null;
	}
}
