namespace Words
{
    /// <summary>
    /// The theme levels of the main menu; 0 is the main menu itself.
    /// </summary>
    public enum LevelIndex
    {
        Random = 1,
        Cities,
        Animals,
        Space,
        Nature,
        Food,
        Clothes,
        Pos,
        Pets,
        Emotions
    }
}
