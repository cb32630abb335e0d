namespace Plus.HabboHotel.Roleplay
{
    /// <summary>
    /// Burbujas de chat por color, para el último argumento de Juego.Chat.
    /// </summary>
    public static class ChatColor
    {
        public const int Red = 3;
        public const int Orange = 14;
        public const int LightGreen = 15;
    }

    /// <summary>
    /// Burbujas de chat de los comandos, para el último argumento de Juego.Chat: las mismas que
    /// usan los demás comandos para esas frases.
    /// </summary>
    public static class BubbleColoresCmd
    {
        public const int Default = 6;
        public const int Only_After = 4;
        public const int Only_Yo = 6;
    }
}

namespace Plus.Roleplay.Representations
{
    /// <summary>
    /// Burbujas de chat por tipo de frase, para el último argumento de Juego.Chat.
    /// </summary>
    public static class ChatMessageType
    {
        public const int ACTION = 7;
        public const int ACTION_DOS = 27;
        public const int BOCADILLO = 0;
        public const int PASEAR = 11;
    }
}
