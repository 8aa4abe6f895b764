using System.Collections.ObjectModel;


namespace CYNOTEC.Controls.NorbeRix
{
    /// <summary>
    /// The port groups of a connector.
    /// </summary>
    public class PinGroupCollection : Collection<PinGroup>
    {
    }
}
