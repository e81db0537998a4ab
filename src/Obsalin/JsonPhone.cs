/*
 * Carries a single text string and has no behavior.
 */
using Obsalin.Shared;

namespace Obsalin
{
    public class JsonPhone
    {
        public string text { get; set; }
    }
}
