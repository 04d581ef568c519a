// Stand-in for XInputDotNetPure (the XInput gamepad wrapper), written from the game's callers:
// no pad is ever connected and vibration does nothing.
namespace XInputDotNetPure
{
    public enum PlayerIndex { One, Two, Three, Four }

    public struct GamePadState
    {
        public bool IsConnected
        {
            get { return false; }
        }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
        }
    }
}
