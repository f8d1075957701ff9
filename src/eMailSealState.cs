/// <summary>
/// Mail states are stored as a byte: NEW is zero, READ one, READ_AND_GET two and DELETE three.
/// </summary>
public enum eMailSealState : byte
{
    NEW,
    READ,
    READ_AND_GET,
    DELETE
}
