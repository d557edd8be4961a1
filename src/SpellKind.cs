public enum SpellKind { None, TimeFreeze, AddMoves, AddTime, Killer, MeshMaster, AirBalloon, Key, Rocket, CrossRocket }
