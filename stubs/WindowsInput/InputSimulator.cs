// Stand-in for WindowsInput (InputSimulator, IKeyboardSimulator): simulated key presses go to the
// operating system's input queue there; here there is no keyboard device, so a press goes nowhere.
using WindowsInput.Native;

namespace WindowsInput
{
    public interface IKeyboardSimulator
    {
        IKeyboardSimulator KeyPress(VirtualKeyCode keyCode);
    }

    public class InputSimulator
    {
        public IKeyboardSimulator Keyboard { get; } = new KeyboardSimulator();

        private class KeyboardSimulator : IKeyboardSimulator
        {
            public IKeyboardSimulator KeyPress(VirtualKeyCode keyCode)
            {
                return this;
            }
        }
    }
}
