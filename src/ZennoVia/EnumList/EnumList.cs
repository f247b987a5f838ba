/*
 * Defines the integer-valued event and state keys shared across the game. EVENT_TYPE names the
 * messages passed to IEventListener.OnEvent and registered with the event manager, as the trail
 * does for the reward event. STATE_TYPE names the game manager's three states.
 */
namespace ZennoVia.EnumList
{
    /// <summary>
    /// Every name has an explicit value, consecutive from 0 to 36, so a name keeps its number if
    /// entries move; a new entry needs an unused number.
    /// </summary>
    public enum EVENT_TYPE
    {
        CHANGE_SCENE                            = 0,

        ADD_LISTENER                            = 1,
        REMOVE_LISTENER                         = 2,
        INIT_EVENT_LISTENER_IN_MANAGER          = 3,

        INIT_GAME                               = 4,
        INIT_UI_PANEL                           = 5,
        TOUCH_PANEL                             = 6,

        UPDATE_IS_BGM_MUTE                      = 7,
        UPDATE_IS_EFFECT_MUTE                   = 8,
        UPDATE_VISIT_COUNT                      = 9,
        UPDATE_BEST_STAGE                       = 10,
        UPDATE_NOW_STAGE                        = 11,
        UPDATE_NOW_COIN                         = 12,
        UPDATE_NOW_ARROW_LEVEL                  = 13,
        USER_LOAD                               = 14,
        USER_SAVE                               = 15,

        BUY_NO_ADS                              = 16,
        /// <summary>
        /// Sent after a rewarded video; the trail listens for it and resets its line to a single
        /// point.
        /// </summary>
        VIDEO_REWARD_DOT_OBJECT_AFTER           = 17,
        VIDEO_REWARD_AFTER                      = 18,
        VIDEO_REWARD                            = 19,
        NO_ADS_BUTTON_INACTIVE                  = 20,
        LOADING_ACTIVE_CONTROL                  = 21,

        GAME_OVER                               = 22,
        SCORE_PLUS                              = 23,
        PARTICLE_INIT                           = 24,
        SHAKE_CAMERA                            = 25,
        CREATE_ENEMY                            = 26,
        tmp                                     = 27,
        START_GAME_UI                           = 28,
        KILL_ENEMY                              = 29,
        STAGE_CLEAR                             = 30,
        ENEMY_SPEED_CONTROL                     = 31,
        IN_APP_UPGRADE                          = 32,
        IS_TOUCH_CONTROL                        = 33,
        TUTORIAL_CREATE                         = 34,
        TUTORIAL2_START                         = 35,
        TOUCH_PANEL_ACTIVE                      = 36,
    }

    public enum STATE_TYPE
    {
        /// <summary>
        /// Title, stage and store states, numbered 0 to 2.
        /// </summary>
        GAMEMANAGER_TITLE                       = 0,

        GAMEMANAGER_STAGE                       = 1,
        GAMEMANAGER_STORE                       = 2
    }
}
