/*
 * An empty class with only a parameterless constructor.
 */
namespace ObjectName
{
    public class HelperString
    {
        public HelperString()
        {
        }
    }
}
