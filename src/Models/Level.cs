/*
 * A plain model with one settable string property, level.
 */
namespace CCforPathfinder.Models
{
    public class Level
    {
        public string level { get; set; }
    }
}
