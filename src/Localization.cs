//현재 언어
public static class Localization {
    public static string language;
}
