/*
 * Holds the application version string in a writable static field.
 */
namespace galriVex.JALNOTO
{
    public class Verssion
    {
        public Verssion()
        {

        }

        public static string Value = "4.5.33BETA";
    }
}
