namespace CYNOTEC.Controls.NorbeRix
{
    /// <summary>
    /// One port of the board: the pins assigned to it are its bits.
    /// </summary>
    public class PinGroup
    {
        private readonly int _port;

        public PinGroup(int port)
        {
            this._port = port;
        }

        public int Port
        {
            get
            {
                return this._port;
            }
        }
    }
}
