// Store comes first, so a new Game is on the store, as Game.State says.
public enum GameState
{
    Store
    , Gameplay
    , Rebriefing
    , MenuLevel
}
