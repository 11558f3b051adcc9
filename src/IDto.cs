// Marker for the classes that carry data to and from the server (TCommon).
public interface IDto
{
}
