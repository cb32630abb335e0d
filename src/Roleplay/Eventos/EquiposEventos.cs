namespace Plus.HabboHotel.Roleplay.Eventos
{
    /// <summary>
    /// Un equipo de un evento. Los eventos de ahora (Nascar, UnoVsUno) no tienen equipos: reciben
    /// null y no leen nada de él.
    /// </summary>
    public class EquiposEventos
    {
    }
}
