namespace Plus.HabboHotel.Roleplay
{
    /// <summary>
    /// Tipo de relación entre dos jugadores (Rol.TipoRelacion, rol_usuarios.relacion).
    /// </summary>
    public enum Relaciones
    {
        Ninguna = 0,
        Novios = 1,
        Matrimonio = 2
    }
}
