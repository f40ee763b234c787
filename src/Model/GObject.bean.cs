/*
 * Declares an abstract change-notifying base with only a protected constructor.
 */
namespace Model {
    public abstract class GObject : ChangeNotifier
    {
        protected GObject(){}

    }
}
