/// <summary>
/// The first opponent of the backstroke level (tag ai1); it moves as swim_back does.
/// </summary>
public class AiAnimation_back : swim_back {
}
