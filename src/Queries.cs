namespace DI5_DAQuery
{
    /// <summary>
    /// The query library a notes control holds (goDE_Queries). The control builds its SQL itself
    /// and calls no member of it.
    /// </summary>
    public class Queries
    {
    }
}
