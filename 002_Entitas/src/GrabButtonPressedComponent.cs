/*
 * Input flag set when the grab button is pressed.
 */
using Entitas;

[Input]
public class GrabButtonPressedComponent : IComponent { }
