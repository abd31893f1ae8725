/// <summary>
/// The player's swimmer in the front-stroke levels; it moves as swim_back does.
/// </summary>
public class swim_frnt : swim_back {
}
