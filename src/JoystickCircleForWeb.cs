/// <summary>
/// The stick kept on Windows (object "JoystickWeb"); it reads the same input.
/// </summary>
public class JoystickCircleForWeb : JoystickCircle {
}
