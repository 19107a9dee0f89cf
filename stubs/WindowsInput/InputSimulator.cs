// Stand-in for WindowsInput (InputSimulator, KeyboardSimulator): simulated key presses go to the
// operating system's input queue there; here there is no keyboard device, so a press goes nowhere.
using WindowsInput.Native;

namespace WindowsInput
{
    public class InputSimulator
    {
        public KeyboardSimulator Keyboard { get; } = new KeyboardSimulator();
    }

    public class KeyboardSimulator
    {
        public KeyboardSimulator KeyPress(VirtualKeyCode keyCode)
        {
            return this;
        }
    }
}
