/*
 * Declares an empty class with no members.
 */
namespace Commun.Connects.Utils
{
	public class CommunUtils01
	{
	}
}
