/// <summary>
/// The second opponent of the backstroke level (tag ai2); it moves as swim_back does.
/// </summary>
public class AiAnimation_back1 : swim_back {
}
