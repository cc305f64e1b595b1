namespace ZenveNo.UI
{
    /// <summary>
    /// How a group box draws its caption.
    /// </summary>
    public enum Wrap
    {
        /// <summary>The caption on one line, as written.</summary>
        None = 0,
        /// <summary>The caption wrapped at words over as many lines as it needs.</summary>
        Normal,
        /// <summary>One line, cut with an ellipsis where it is too long.</summary>
        AutoEllipsis,
        /// <summary>The caption in capitals.</summary>
        Capitalize,
        /// <summary>The caption in bold, first letter capital, the rest small.</summary>
        BoldSentenceCase,
        /// <summary>The caption at the left edge.</summary>
        Left,
        /// <summary>The caption centred in a small tab on top of the frame.</summary>
        CenterLittleHat,
        /// <summary>No caption.</summary>
        Hide,
        /// <summary>The caption wrapped at words; line breaks written in the caption are kept.</summary>
        NRWordsInsteadOfRWords
    }
}
