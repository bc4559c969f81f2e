/*
 * A plain model with one settable Name string property.
 */
namespace CCforPathfinder.Models
{
    public class Class
    {
        public string Name { get; set; }
    }
}
