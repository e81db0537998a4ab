/*
 * Wraps a single data property holding one IndonetworkCoIdUserData value.
 */
namespace Obsalin
{
    public class IndonetworkCoIdUser
    {
        public IndonetworkCoIdUserData data { get; set; }
    }
}
