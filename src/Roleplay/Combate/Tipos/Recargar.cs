/*
 * Reloads the equipped weapon. The Recargando flag blocks overlapping reloads until a background
 * thread clears it after the reload time. Stun guns and the "glock" refill to full capacity
 * without using inventory. Other ranged weapons move rounds from BalasInv into BalasCartucho.
 * Players marked Trabajando, or with no weapon, get a refusal unless their weapon is one of the
 * two named types.
 */
using System.Threading;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay.Combate;

namespace Plus.HabboHotel.Roleplay.Combate.Tipos
{
    class Recargar : ICombate
    {
        public void Execute(GameClient Usuario, GameClient Objetivo, Room Sala)
        {
            // While a reload is in progress, further calls do nothing until the background thread
            // resets the flag.
            if (Usuario.GetRoleplay().Recargando)
                return;
            // ArmaEquipada is checked for null here before its name is compared; the check in
            // the else-if guards the later branches.
            if (Usuario.GetRoleplay().ArmaEquipada != null && (Usuario.GetRoleplay().ArmaEquipada.Arma == "paralizadora" || Usuario.GetRoleplay().ArmaEquipada.Arma == "glock"))
            {
                // The time defaults to 5 seconds. Recarga in seconds takes priority over
                // TiempoCarga, so Recarga 3 gives 3000 ms.
                int TiempoRecarga = 5000;
                if (Usuario.GetRoleplay().ArmaEquipada.Recarga > 0)
                    TiempoRecarga = (Usuario.GetRoleplay().ArmaEquipada.Recarga * 1000);
                else if (Usuario.GetRoleplay().ArmaEquipada.TiempoCarga > 0)
                    TiempoRecarga = (Usuario.GetRoleplay().ArmaEquipada.TiempoCarga * 1000);
                Usuario.GetRoleplay().Recargando = true;
                Juego.Chat(Usuario, "*recargando " + Usuario.GetRoleplay().ArmaEquipada.Arma + "*", 11);
                Usuario.SendPacket(new FloodControlComposer(Usuario.GetRoleplay().ArmaEquipada.TiempoCarga));
                // These two weapon types refill to Cartucho immediately, without drawing from
                // BalasInv. The wait that follows only delays the next reload.
                Usuario.GetRoleplay().ArmaEquipada.BalasCartucho = Usuario.GetRoleplay().ArmaEquipada.Cartucho;
                // Sleeping on a separate thread lets Execute return at once. The flag is cleared
                // later from that thread.
                new Thread(() =>
                {
                    Thread.Sleep(TiempoRecarga);
                    Usuario.GetRoleplay().Recargando = false;
                }).Start();
            }
            else if (Usuario.GetRoleplay().ArmaEquipada != null && !Usuario.GetRoleplay().Trabajando)
            {
                // Weapons with Rango false are treated as not needing reloads.
                if (!Usuario.GetRoleplay().ArmaEquipada.Rango)
                {
                    Usuario.SendWhisper("Tu arma no necesita ser recargada.");
                    return;
                }
                else if (Usuario.GetRoleplay().ArmaEquipada.BalasInv < 1)
                {
                    Usuario.SendWhisper("No tienes balas de esta arma.", 0);
                    return;
                }
                int TiempoRecarga = 5000;
                int balasTomar = 1;
                int cartuchoLleno = 0;
                // TipoCartucho, when positive, overrides Cartucho as the full-load size.
                if (Usuario.GetRoleplay().ArmaEquipada.TipoCartucho > 0)
                    cartuchoLleno = Usuario.GetRoleplay().ArmaEquipada.TipoCartucho;
                else
                    cartuchoLleno = Usuario.GetRoleplay().ArmaEquipada.Cartucho;
                if (Usuario.GetRoleplay().ArmaEquipada.TiempoCarga > 0)
                    TiempoRecarga = (Usuario.GetRoleplay().ArmaEquipada.TiempoCarga * 1000);
                // This if/else settles the final time, replacing the value chosen just above. For
                // example, Recarga 0 and TiempoCarga 3 give 3000 ms, and both at 0 give 0 ms,
                // dropping the 5000 default.
                if (Usuario.GetRoleplay().ArmaEquipada.Recarga > 0)
                    TiempoRecarga = (Usuario.GetRoleplay().ArmaEquipada.Recarga * 1000);
                else
                    TiempoRecarga = (Usuario.GetRoleplay().ArmaEquipada.TiempoCarga * 1000);
                if (Usuario.GetRoleplay().ArmaEquipada.BalasCartucho <= Usuario.GetRoleplay().ArmaEquipada.Cartucho && Usuario.GetRoleplay().ArmaEquipada.BalasInv > 0)
                {
                    // balasTomar is the number of rounds missing. For example, cartuchoLleno 12
                    // with 4 loaded gives 8.
                    balasTomar = (cartuchoLleno - Usuario.GetRoleplay().ArmaEquipada.BalasCartucho);
                    Usuario.GetRoleplay().Recargando = true;
                    Juego.Chat(Usuario, "*recargando " + Usuario.GetRoleplay().ArmaEquipada.Arma + "*", 11);
                    Usuario.SendPacket(new FloodControlComposer(Usuario.GetRoleplay().ArmaEquipada.TiempoCarga));
                    // With enough rounds in inventory (say 20), the load fills to 12 and the
                    // inventory drops to 12. With only 5, the load becomes 9 and the inventory 0.
                    if (Usuario.GetRoleplay().ArmaEquipada.BalasInv >= balasTomar)
                    {
                        Usuario.GetRoleplay().ArmaEquipada.BalasCartucho = cartuchoLleno;
                        Usuario.GetRoleplay().ArmaEquipada.BalasInv -= balasTomar;
                    }
                    else
                    {
                        Usuario.GetRoleplay().ArmaEquipada.BalasCartucho += Usuario.GetRoleplay().ArmaEquipada.BalasInv;
                        Usuario.GetRoleplay().ArmaEquipada.BalasInv = 0;
                    }
                    Usuario.SendWhisper("Ahora tienes " + Usuario.GetRoleplay().ArmaEquipada.BalasInv + " en tu inventario y " + cartuchoLleno + " en tu cartucho.");
                    new Thread(() =>
                    {
                        Thread.Sleep(TiempoRecarga);
                        Usuario.GetRoleplay().Recargando = false;
                    }).Start();
                }
                else
                {
                    // This is reached only when BalasCartucho is above Cartucho, because an empty
                    // inventory has already returned.
                    Usuario.SendWhisper("El arma ya esta cargada.");
                    return;
                }
            }
            else
            {
                // This covers having no equipped weapon, and having a weapon other than the two
                // named types while Trabajando is set.
                Usuario.SendWhisper("No tienes un arma equipada o el arma no necesita ser recargada.");
                return;
            }
        }
        /// <summary>
        /// This class gives bots no reload behaviour.
        /// </summary>
        public void ExecuteBot(GameClient Usuario, Room Sala, RoomUser Bot = null)
        { }
    }
}
