/*
 * An empty class that declares no members.
 */
namespace Obsalin
{
    public class IndonetworkCoIdUserData
    {
    }
}
