using System;

/// <summary>
/// 게임에서 사용되는 각종 다국어 폰트
/// </summary>
[Serializable]
public class LangFontStyle {
    /// <summary>
    /// Pairs a language with the character style set drawn for it.
    /// </summary>
    public eLang Language;

    public CharStyleSet StyleSet;
}
