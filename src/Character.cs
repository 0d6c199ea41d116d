/// <summary>
/// One character of a level's roster in LevelConfig.levels. It is playable once the level's score
/// reaches limitPoints.
/// </summary>
public class Character
{
    /// <summary>
    /// Values of available. Plain ints, because the scripts also compare available by order.
    /// </summary>
    public static class Availiables
    {
        public const int LOCKABLE = 0;
        public const int CLOSED = 2;
    }

    /// <summary>
    /// Movement speed per unit of animation speed: a character moving at 5 animates at speed 1.
    /// </summary>
    public static float speedNormalizer = 5f;

    public bool isFriend;
    public int row;
    public string name;
    public int limitPoints;
    public string gameOverDescription;
    public float speed;
    public int available;
    public bool availabilityChanged;

    /// <summary>
    /// A character with no points limit is playable from the start (the spawner's first pick,
    /// before any check); the others start CLOSED.
    /// </summary>
    public Character(bool isFriend, int row, string name, int limitPoints, string gameOverDescription, float speed)
    {
        this.isFriend = isFriend;
        this.row = row;
        this.name = name;
        this.limitPoints = limitPoints;
        this.gameOverDescription = gameOverDescription;
        this.speed = speed;
        available = limitPoints > 0 ? Availiables.CLOSED : Availiables.LOCKABLE;
    }

    /// <summary>
    /// Turning from CLOSED to LOCKABLE sets availabilityChanged, which the unlock notices clear.
    /// </summary>
    public void CheckAvailability(long score)
    {
        int previous = available;
        available = score >= limitPoints ? Availiables.LOCKABLE : Availiables.CLOSED;
        if (previous == Availiables.CLOSED && available == Availiables.LOCKABLE)
            availabilityChanged = true;
    }
}
