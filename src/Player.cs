/*
 * Declares the player's movement states and the swipe directions input can report.
 */
using UnityEngine;

public enum PlayerState {
    RUNNING, JUMPING, ROLLING, SLIDING, FLYING, STARTENDFLYING, NONE
}

public enum Swipe {
    None, Up, Down, Left, Right
};
