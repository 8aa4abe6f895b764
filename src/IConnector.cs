/*
 * Declares what a caller uses on a connector: its names and remarks, its pins and port groups, and
 * pin assignment with or without a description. It also covers per-pin fill and text colours and
 * two ways to set pin states, all at once or per port bit.
 */
using System.Drawing;


namespace CYNOTEC.Controls.NorbeRix
{
    /// <summary>
    /// The members that every connector control offers to its caller.
    /// </summary>
    public interface IConnector
    {
        string BoardName { get; set; }

        string ConnectorName { get; set; }

        string Designator { get; set; }

        string[] Remarks { get; set; }

        PinGroupCollection PinGroups { get; }

        IConnectorPin[] Pins { get; }

        void AssignPin(int pinIndex, string displayPinNr, string pinName, string pinDescription, PinGroup group, int indexInGroup);

        void AssignPin(int pinIndex, string displayPinNr, string pinName, PinGroup group, int indexInGroup);

        void SetPinsValue(int pinValue);

        void SetPinDescription(int pinIndex, string pinDescription);

        void SetPinColors(int pinIndex, Color activeColor, Color inactiveColor);

        void SetPinFontColors(int pinIndex, Color activeColor, Color inactiveColor);

        void SetPort(int port, int value);
    }
}
