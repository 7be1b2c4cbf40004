/// <summary>
/// A Program form whose constructor replaces its title, map and battle scene objects.
/// </summary>
internal class Reset : Program {
    public Reset() {
        mTitle = new Title();
        mMap = new Map();
        mBattle = new Battle();
    }
}
