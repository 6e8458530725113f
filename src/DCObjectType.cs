//오브젝트 종류
public enum DCObjectType{
    none,
    audio
}
