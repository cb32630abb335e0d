/*
 * Chat command that shows a price list chosen by the room the player is in, reading weapons,
 * autos, upgrades or aviones from their game-wide managers. The current room id is compared with
 * the room ids held in Juego, and the first match wins. Any other room gets a whisper and no
 * cooldown. The weapon and weapon-upgrade lists break lines with newlines, while the auto, taller
 * and aeropuerto lists use <b> and <br> tags. After a list is sent, the "precios" counter in
 * MultiplesColisiones is set to 10 and blocks reuse until it is back at 0.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using System.Linq;
using System.Text;

namespace Plus.HabboHotel.Rooms.Chat.Commands.User
{
    using Roleplay = Plus.HabboHotel.Roleplay;
    class PreciosComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_precios"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Lista de precios."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The key is created at 0 on first use so the indexer read below cannot miss.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("precios"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("precios", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["precios"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["precios"] + "/10]");
                return;
            }

            StringBuilder stringBuilder = new StringBuilder();

            // Only the first branch whose room id matches runs, so if two of these Juego room ids
            // were equal the later branch could never be reached.
            if (Session.GetHabbo().CurrentRoomId == Roleplay.Juego.SalaArmeria)
            {
                // Sorting descending on the bool Rango puts true before false, so "Arma" entries
                // come first and "Golpe" entries after. Because LINQ ordering is stable, each
                // group keeps the dictionary's enumeration order.
                foreach (Roleplay.Armas.EstructuraArma arm01 in PlusEnvironment.GetGame().ObArmasAdministrador().Armas.Values.OrderByDescending(x => x.Rango))
                {
                    stringBuilder.Append("| " + arm01.Arma + "\n");
                    stringBuilder.Append("- Tipo: " + (arm01.Rango ? "Arma\n" : "Golpe\n"));
                    stringBuilder.Append("- Daño: " + arm01.DanMinimo + " a " + arm01.DanMaximo + "\n");

                    // Magazine, reach and ammo cost are printed only for weapons with Rango or
                    // Explosivo set. Any other weapon shows just its type, damage range and the
                    // two costs.
                    if (arm01.Rango || arm01.Explosivo)
                    {
                        stringBuilder.Append("- Capacidad de Cartucho: " + arm01.Cartucho + "\n");
                        stringBuilder.Append("- Rango: " + arm01.RangoGolpe + "\n");
                        stringBuilder.Append("- Costo de Municion: $" + arm01.BalasCosto + "\n");
                    }


                    stringBuilder.Append("- Costo Creditos: $" + arm01.CostoCreditos + "\n");
                    stringBuilder.Append("- Costo Roles: $" + arm01.CostoRoles + "\n\n");
                }
            }
            else if (Session.GetHabbo().CurrentRoomId == Roleplay.Juego.SalaAutomotriz)
            {
                // The key Id >= 1 only sorts and does not filter: autos with Id 1 or more come
                // first, and any with Id 0 or below still appear after them.
                foreach (Roleplay.Autos.EstructuraAuto arm02 in PlusEnvironment.GetGame().ObAutosAdministrador().Autos.Values.OrderByDescending(x => x.Id >= 1))
                {
                    // No separator follows the name or the cost, so these fields run together;
                    // only <br><br> separates one entry from the next.
                    stringBuilder.Append("<b>" + arm02.Auto + "</b>");
                    stringBuilder.Append("- Costo: $" + arm02.Costo);
                    stringBuilder.Append("<br><br>");
                }
            }
            else if (Session.GetHabbo().CurrentRoomId == Roleplay.Juego.SalaTaller)
            {
                // Upgrades are picked by an exact, case-sensitive Categoria match; the same
                // manager feeds the "Arma" and "Avion" branches below.
                foreach (Roleplay.Mejoras.EstructuraMejora mej in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Auto"))
                {
                    stringBuilder.Append("<b>" + mej.NombreMejora + "</b>");
                    stringBuilder.Append("- Auto/Moto: " + mej.BaseMejora);
                    stringBuilder.Append("- Costo: $" + mej.CostoCreditos);
                    stringBuilder.Append("<br><br>");
                }
            }
            else if (Session.GetHabbo().CurrentRoomId == Roleplay.Juego.SalaHerreria)
            {
                foreach (Roleplay.Mejoras.EstructuraMejora mej in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Arma"))
                {
                    stringBuilder.Append("Mejora de " + mej.BaseMejora + "\n");
                    stringBuilder.Append(mej.Descripcion + "\n");
                    stringBuilder.Append("- Código: " + mej.CodigoMejora + "\n");
                    stringBuilder.Append("- Costo: $" + mej.CostoCreditos + "\n\n");
                }
            }
            else if (Session.GetHabbo().CurrentRoomId == Roleplay.Juego.SalaAeropuerto)
            {
                // Unlike the auto list, Id >= 1 here is a Where filter, so aviones with Id 0 or
                // below are left out. Aviones and their upgrades share one window, with aviones
                // listed first.
                foreach (Roleplay.Aviones.EstructuraAvion arm02 in PlusEnvironment.GetGame().ObAvionesAdministrador().Aviones.Values.Where(x => x.Id >= 1))
                {
                    stringBuilder.Append("<b>" + arm02.Avion + "</b>");
                    stringBuilder.Append("- Costo: $" + arm02.Costo);
                    stringBuilder.Append("<br><br>");
                }

                foreach (Roleplay.Mejoras.EstructuraMejora mej in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Avion"))
                {
                    stringBuilder.Append("<b>" + mej.NombreMejora + "</b>");
                    stringBuilder.Append("- Avion: " + mej.BaseMejora);
                    stringBuilder.Append("- Costo: $" + mej.CostoCreditos);
                    stringBuilder.Append("<br><br>");
                }
            }
            else
            {
                // Returns before the cooldown is set, so using the command in a room without a
                // list costs nothing.
                Session.SendWhisper("En esta sala no hay lista de precios.");
                return;
            }

            // If the chosen manager has no matching entries, the builder is still empty and an
            // empty window is sent, with the cooldown applied as usual.
            Session.SendPacket(new MOTDNotificationComposer(stringBuilder.ToString()));
            Roleplay.Juego.Chat(Session, "*comenzo a ver la lista de precios*", 6);

            Session.GetRoleplay().MultiplesColisiones["precios"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
