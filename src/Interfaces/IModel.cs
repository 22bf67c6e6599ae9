/*
 * Marker for the data a controller hands out through IController.GetModel; callers cast it to the
 * controller's own model type.
 */
namespace Interfaces
{
    public interface IModel
    {
    }
}
