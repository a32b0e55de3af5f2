/// <summary>
/// Stage numbers: the map's "Stage N" tags and the 20-level blocks of the level ids.
/// </summary>
public class LevelDescriptor {
    public enum Stages { TUTORIAL, STAGEONE, STAGETWO }
}
