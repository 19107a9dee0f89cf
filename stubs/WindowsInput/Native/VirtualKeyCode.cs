// Stand-in for WindowsInput (WindowsInput.Native.VirtualKeyCode): the keys the code presses, with
// their Windows virtual-key values.
namespace WindowsInput.Native
{
    public enum VirtualKeyCode
    {
        ESCAPE = 0x1B
    }
}
