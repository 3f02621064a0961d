using FenreLor;

namespace MeldaRen
{
    /// <summary>
    /// The picks of a geometric model: the interaction the view feeds (pick ray, flags, view) and
    /// the list of picks made, which the model's pick handlers share with the view model.
    /// </summary>
    public class PickModel
    {
        public GeometryModelInteraction Interaction { get; } = new GeometryModelInteraction();

        public PickList Picks { get; } = new PickList();
    }
}
