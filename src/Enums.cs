/// <summary>
/// Shared enums. side and ZombieType count from 1, and the rest count from 0.
/// </summary>
public enum side { Left = 1, Right }

public enum ZombieType { Normal = 1, Medium, Crawler, Heavy, Jumper, Reviver }

public enum Hero { Zack, Zoey }

public enum Tabs { Main, Game, Character, Shop, Profile, Leaderboard, Options }

public enum GunSoundClip { Shot, Empty, Reload }
