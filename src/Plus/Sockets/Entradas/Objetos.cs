/*
 * Handles a comma-separated "use object" request by splitting it into a type and an object name;
 * the "auto" and "item" branches do nothing. For "arma", a chain of guards must all pass: the room
 * description must contain "arma", no weapon may be equipped, the player must not be arrested,
 * handcuffed, dead or frozen, the name must be non-empty and the "usar_objeto" cooldown must be
 * zero. It then searches the player's weapon list, equips the match and starts the cooldown.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

namespace Plus.Sockets.Entradas
{
    public class Objetos
    {
        internal static void Usar(GameClient Usuario, string Datos)
        {
            // Datos is read as "tipo,objeto", e.g. "arma,pistola" gives tipo "arma" and objeto
            // "pistola"; input without a comma leaves one element, so codigo[1] throws.
            string[] codigo = Datos.Split(',');
            string tipo = codigo[0];
            string objeto = codigo[1];
            var sala = Usuario.GetHabbo().CurrentRoom;


            if (tipo == "auto")
            {

            }
            else if (tipo == "arma")
            {
                if (!sala.Description.Contains("arma"))
                {
                    Usuario.SendWhisper("En esta sala no se pueden usar armas.", 1);
                    return;
                }

                if (Usuario.GetRoleplay().ArmaEquipada != null)
                {
                    Usuario.SendWhisper("Retira primero tu arma actual antes de usar otra.", 1);
                    return;
                }

                if (Usuario.GetRoleplay().Arrestado || Usuario.GetRoleplay().Esposado || Usuario.GetRoleplay().Muerto || Usuario.GetHabbo().GetRoomUser().Frozen)
                    return;

                if (objeto == "")
                    return;

                // Creating the key with 0 on first use lets the index read below run without a
                // KeyNotFoundException.
                if (!Usuario.GetRoleplay().MultiplesColisiones.ContainsKey("usar_objeto"))
                {
                    Usuario.GetRoleplay().MultiplesColisiones.Add("usar_objeto", 0);
                }
                if (Usuario.GetRoleplay().MultiplesColisiones["usar_objeto"] > 0)
                {
                    Usuario.SendWhisper("Relajate! [" + Usuario.GetRoleplay().MultiplesColisiones["usar_objeto"] + "/10]", 1);
                    return;
                }
                foreach (RolArmas Arma in Usuario.GetRoleplay().ObArmas)
                {


                    // Both sides are lowercased, so "Pistola" matches "pistola".
                    if (Arma.Arma.ToLower() == objeto.ToLower())
                    {

                        Juego.Chat(Usuario, "*abre su mochila para sacar su " + Arma.Arma + "*", 6);
                        if (Arma.Rango)
                        {
                            Usuario.SendWhisper("Tienes " + Arma.BalasCartucho + " balas en tu cartucho, y " + Arma.BalasInv + " balas en tu inventario.", 1);
                        }

                        Usuario.GetRoleplay().ArmaEquipada = Arma;
                        // The weapon is equipped either way; only the visual effect is skipped
                        // while driving.
                        if (!Usuario.GetRoleplay().Conduciendo)
                            Usuario.GetHabbo().Effects().ApplyEffect(Arma.Efecto);

                        // A value of 10 makes the check above reject the next use and shows
                        // "[10/10]" until the counter drops back to 0.
                        Usuario.GetRoleplay().MultiplesColisiones["usar_objeto"] = 10;
                        Usuario.GetRoleplay().CheckingMultiCooldown = true;

                    }
                }
            }
            else if (tipo == "item")
            {

            }
        }
    }
}
