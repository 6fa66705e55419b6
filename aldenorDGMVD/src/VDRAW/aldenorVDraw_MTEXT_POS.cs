namespace aldenor.VDRAW
{
  /// <summary>
  /// Bezugspunkt eines MText (welcher Punkt des Textes auf dem Einfuegepunkt liegt).
  /// Die deutschen Namen bezeichnen die Lage des Textes zum Einfuegepunkt:
  /// Lo = Text liegt oben (Bezug unten), Ou = Text liegt unten (Bezug oben),
  /// Rechtsbündig = Text liegt rechts (Bezug links), Linksbündig = Text liegt links (Bezug rechts);
  /// so verwendet sie DrawText_PktSymbol (z.B. LoRechtsbündig mit Versatz +X/+Y).
  /// </summary>
  public enum aldenorVDraw_MTEXT_POS
  {
    /// <summary>Bezug oben links</summary>
    TOP_LEFT = 1,
    /// <summary>Bezug oben rechts</summary>
    TOP_RIGHT = 3,
    /// <summary>Bezug Mitte</summary>
    MIDDLE_CENTER = 5,
    /// <summary>Bezug unten links</summary>
    BOTTOM_LEFT = 7,
    /// <summary>Bezug unten rechts</summary>
    BOTTOM_RIGHT = 9,

    /// <summary>Text rechts oberhalb des Punktes (= BOTTOM_LEFT)</summary>
    LoRechtsbündig = BOTTOM_LEFT,
    /// <summary>Text links oberhalb des Punktes (= BOTTOM_RIGHT)</summary>
    LoLinksbündig = BOTTOM_RIGHT,
    /// <summary>Text rechts unterhalb des Punktes (= TOP_LEFT)</summary>
    OuRechtsbündig = TOP_LEFT,
    /// <summary>Text links unterhalb des Punktes (= TOP_RIGHT)</summary>
    OuLinksbündig = TOP_RIGHT
  }
}
