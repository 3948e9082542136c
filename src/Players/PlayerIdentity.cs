/*
 * Names the first or second player; Invalid is the zero value, and so is the enum's default.
 */
namespace Bubble.Players {
    public enum PlayerIdentity {
        Invalid,
        FirstPlayer,
        SecondPlayer
    }
}
