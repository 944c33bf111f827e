/*
 * A model that holds a single name, given at construction.
 */
using NDEngine.General;

namespace NDEngine.Models
{
    public class PlanPartModel
    {

        public string Name { get; set; }

        public PlanPartModel(string name)
        {
            Name = name;
        }

    }
}
