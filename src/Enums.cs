// Screens. NONE passed to SceneManager.SceneChange means "back to the previous screen".
public enum eSCENETYPE
{
    NONE,
    TITLE,
    LOGIN,
    LOADING,
    ASSETBUNDLE_LOADING,
    REGIS,
    REGISTION,
    TUTORIAL,
    CREATEMODESELECT,
    CREATE,
    ACTION,
    ACTIONPARTSSET,
    ACTIONPARTSPANEL,
    EDITACTIONPARTS,
    DEMOWORLD,
    NAME_NEW,
    NAMEEDIT,
    MYPAGE,
    WORLD,
    WORLDMAP,
    RECMOBILITY,
    MINIGAME_Info,
    MINIGAME_PLAY,
    BILMO_RADER,
    MOBILITY_DNA,
    MOBILITY_COMPONENT,
    MOBILITY_DELEETE,
    NEWS,
    NEWSDETAIL,
    OTHER,
    PRIVACY,
    LICENCES,
    CONTACT,
    ABOUT
}

// Planet areas; 1 to 9 follow the world map's order (TeleportManager adds 1 to a map index).
public enum eAREATYPE
{
    NONE = 0,
    DONUTS_PLAIN,
    PENGUIN_MOUNTAIN,
    FRUITS_ICEBERG,
    CANDY_DESERT,
    RUNNY_NOSE_SEA,
    CRYSTAL_CAVE,
    WHALE_ROCK,
    FLOWER_CANAL,
    LUMBER_ROCK
}

// What is being built; MOBILMO = 0 and MODULE = 1 are the numbers ChangeCreateType takes.
public enum eCreateType
{
    MOBILMO = 0,
    MODULE = 1,
    CORE,
    MODE_CREATE
}

// Dialog background; the value indexes Dialog's colour table.
public enum DIALOG_BACKGROUND_COLOR
{
    WHITE = 0,
    BLACK = 1
}

// Sound effects.
public enum eAUDIOSE
{
    START,
    TAP,
    CONTROLTAP,
    COLLISION,
    REC_START,
    REC_END,
    MODELING,
    MODELING_COMPLETE,
    JOINT,
    PARTSDELETE,
    RANKUP,
    POINTGET,
    CONGRATULATION,
    FAILD,
    IN_WATER,
    IN_SWAMP
}

// Music.
public enum eAUDIOBGM
{
    START,
    CREATE,
    MYPAGE,
    MINIGAME_DOUNUTS,
    MINIGAME_FRUITS
}

// Guide voices; AudioManager.PlayAxelVoice maps 1 to 13 in this order.
public enum eAUDIOVOICE
{
    NAVIVOISE_N1,
    NAVIVOISE_N2,
    NAVIVOISE_N3,
    NAVIVOISE_JOY,
    NAVIVOISE_JOY2,
    NAVIVOISE_QUESTION,
    NAVIVOISE_SURPRIZE,
    NAVIVOISE_ANGER,
    NAVIVOISE_ANGER2,
    NAVIVOISE_ANGER3,
    NAVIVOISE_CONFUSE,
    NAVIVOISE_CONFUSE2,
    NAVIVOISE_MOBI
}

// Events sent through EventManager.EventDispatcher.
public enum eEventID
{
    GetNoticeList,
    GetNoticeDetail,
    GetUser
}

// Steps of the name entry animation.
public enum eNAMEANIMATE
{
    SHOW_LINE_ONE,
    SHOW_LINE_TWO,
    SHOW_NAME_CREATE,
    HIDE_NAME_CREATE,
    HIDE_LINE_ONE,
    FINISH
}

// Action part kinds, in the order of ModuleTypeExtensions' label and colour tables.
public enum eMYMODULETYPE
{
    DEFAULT = 0,
    ORIGINAL,
    NEW,
    CLONE
}

// What a double tap has selected for scaling.
public enum eSCALINGSELECTSTATE
{
    SCALING_SELECT_NONE,
    SCALING_SELECT_CORE,
    SCALING_SELECT_PARTS
}

// Part parameters shown on the sliders.
public enum ePartsParameter
{
    Enagy
}

// Mini-games; their champion and event ids are 1, 2, 3 in this order.
public enum MINIGAME
{
    TIMEATTACK,
    CARRYINGBALL,
    FRUITSSLIDER
}

// Kinds of mini-game record.
public enum SCORETYPE
{
    TIME,
    SCORE
}
