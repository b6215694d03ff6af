/*
 * Holds the framework version as a public static, writable string.
 */
using System.Web;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace galriVex.Veloz.Framework
{
	public class Verssion
	{
		public static string Value = "3.2.2A";
	}
}
