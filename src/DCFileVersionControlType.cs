//파일 버전관리 방식
public enum DCFileVersionControlType{
    DCDefault,
    noControl,
    overwrite,
    append,
    update
}
