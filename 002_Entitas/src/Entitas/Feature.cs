/*
 * A Systems subclass whose constructor takes a name string.
 */
namespace Entitas {

    public class Feature : Systems {

        public Feature(string name) {
        }
    }
}
