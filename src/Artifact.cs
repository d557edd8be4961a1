/// <summary>
/// Stores an artifact kind with a count and a serial number, all set through the constructor.
/// </summary>
public class Artifact
{
    public ArtifactKind ArtifactKind;
    public int Count;
    public int Serial;

    public Artifact(ArtifactKind artifactKind, int count, int serial)
    {
        ArtifactKind = artifactKind;
        Count = count;
        Serial = serial;
    }
}
