/*
 * Runs a timed harvest of a planted crop. Each Execute call counts as one second, and the session
 * lasts CultivoTiempo minutes, read once in the constructor. On every call the player must still
 * be farming, awake, within one tile of the Cultivo item, free and alive, and must either be
 * working or hold the comandos_empresas right; failing any of these clears the crop state and ends
 * the timer. At the end the crop value picks the backpack item, a random yield is added, and the
 * farming fields are cleared.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using System;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class CultivosTiempo : TiempoRol
    {
        public CultivosTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // Example: a CultivoTiempo of 3 gives 180000 ms, which is 180 calls. A value of 0
            // makes the first call harvest at once, since TiempoRestante drops to -1000.
            TiempoRestante = 60000 * Client.GetRoleplay().CultivoTiempo;
        }
        public override void Execute()
        {
            try
            {
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    Finalizar();
                    return;
                }
                if (Client.GetRoomUser() == null)
                    return;
                if (!Client.GetRoleplay().Cultivando || Client.GetHabbo().GetRoomUser().IsAsleep || !Client.GetRoleplay().DistanciaItem(Client.GetHabbo().CurrentRoom, Client.GetRoleplay().Cultivo, 1) || (Client.GetRoleplay().Arrestado && !Client.GetRoleplay().Fugado) || Client.GetRoleplay().Muerto || (!Client.GetRoleplay().Trabajando && !Client.GetHabbo().GetPermissions().HasRight("comandos_empresas")))
                {
                    Juego.Chat(Client, "*dejo de cultivar*", 3);
                    Client.GetRoleplay().Cultivando = false;
                    Client.GetRoleplay().Cultivo = 0;
                    Client.GetRoleplay().CultivoTiempo = 0;
                    Finalizar();
                    return;
                }
                TiempoCuenta++;
                TiempoRestante -= 1000;

                // CultivoTiempo doubles as the minute countdown whispered to the player and drops
                // by one every 60 calls.
                if (TiempoCuenta == 60)
                {
                    Client.GetRoleplay().CultivoTiempo--;
                }

                if (TiempoRestante > 0)
                {
                    if (TiempoCuenta == 60)
                    {
                        Client.SendWhisper("Te restan " + Client.GetRoleplay().CultivoTiempo + " minuto(s) para terminar el cultivo.");
                        TiempoCuenta = 0;
                    }
                    return;
                }
                Random random = new Random();
                // Next(1, 5) excludes 5, so the yield is 1 to 4 units.
                int Cosecha = random.Next(1, 5);

                string Objeto;
                Rol.ObjetoMochila Tipo;
                // Only the value 55854 yields Hongos; every other crop value, including 18038256,
                // yields Marihuana.
                if (Client.GetRoleplay().Cultivo == 55854)
                {
                    Tipo = Rol.ObjetoMochila.Hongos;
                    Objeto = "Hongos";
                }
                else if (Client.GetRoleplay().Cultivo == 18038256)
                {
                    Tipo = Rol.ObjetoMochila.Marihuana;
                    Objeto = "Marihuana";
                }
                else
                {
                    Tipo = Rol.ObjetoMochila.Marihuana;
                    Objeto = "Marihuana";
                }
                Client.GetRoleplay().Cultivando = false;
                Client.GetRoleplay().Cultivo = 0;
                Client.GetRoleplay().CultivoTiempo = 0;
                Juego.Chat(Client, "*termino de cultivar y recoge su cosecha de " + Objeto + "*", 6);
                Client.SendWhisper("Se te añadieron " + Cosecha + " de " + Objeto + ".");
                Client.GetRoleplay().AgregarObjeto(Tipo, Cosecha);
                Client.GetHabbo().GetStats().AchievementPoints += 5;
                Finalizar();
            }
            catch (Exception)
            {
                // Any exception ends the harvest timer.
                Finalizar();
            }
        }
    }
}
