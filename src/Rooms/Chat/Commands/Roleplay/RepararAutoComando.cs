/*
 * Lets a mechanic repair another player's car for a price charged to that player's wallet. Access
 * is granted by the company-commands right, or to a working employee with the taller permission.
 * The method checks arguments, cooldown, the target, adjacency and that the caller is in the
 * workshop room (Juego.SalaTaller). It then walks the target's cars in ObAutos, handling each
 * whose Auto name equals the second argument by equipping it to read and change its condition
 * (Estado) and armour (Blindaje).
 */
#region

using log4net;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Autos;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class RepararAutoComando : IChatCommand
    {
        public string PermissionRequired => "comando_taller_reparar_auto";

        public string Parameters => "%usuario% %auto%";

        public string Description => "Reparar automovil.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") &&
                Session.GetRoleplay().Empresa == null) return;

            // && binds tighter than ||, so this reads: company-commands right, or (taller employee
            // and working). Anyone else with an employer falls through with no message or
            // cooldown.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") ||
                Juego.EmpleoPermiso(Session, "taller") && Session.GetRoleplay().Trabajando)
            {
                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando -:repararauto %usuario% %auto%");
                    return;
                }

                // The cooldown is checked only after access and argument count are confirmed, so
                // wrong usage never shows the cooldown message.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("reparar_auto"))
                    Session.GetRoleplay().MultiplesColisiones.Add("reparar_auto", 0);

                if (Session.GetRoleplay().MultiplesColisiones["reparar_auto"] > 0)
                {
                    Session.SendWhisper(
                        $"Relajate! [{Session.GetRoleplay().MultiplesColisiones["reparar_auto"]}/15]");
                    return;
                }

                var user = Params.Length >= 1 ? Params[1] : "";
                var auto = Params.Length >= 2 ? Params[2] : "";
                var encontrado = 0;
                EstructuraAuto editor = null;
                var client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(user);

                var miuser = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);

                var otrouser = client?.GetHabbo() != null
                    ? Room.GetRoomUserManager().GetRoomUserByHabbo(client.GetHabbo().Id)
                    : null;

                if (client == null || client.GetHabbo() == null)
                {
                    Session.SendWhisper("El usuario no fue encontrado.");
                    return;
                }

                // Comparing usernames stops a mechanic from repairing their own car.
                if (client.GetHabbo().Username == Session.GetHabbo().Username)
                {
                    Session.SendWhisper("No puedes reparar tu mismo tu auto.");
                    return;
                }

                // DistanciaUsuario with a range of 1 requires the two room users to be adjacent.
                if (!Session.GetRoleplay().DistanciaUsuario(miuser, otrouser, 1))
                {
                    Session.SendWhisper("Necesitas estar junto al usuario para reparar su auto.");
                    return;
                }

                if (Session.GetHabbo().CurrentRoomId != Juego.SalaTaller)
                {
                    Session.SendWhisper("Necesitas estar en el taller.");
                    return;
                }


                // The target's driven car is saved first, so each pass that makes no repair can
                // put it back.
                var conducido = client.GetRoleplay().AutoEquipado;
                // Every car with a matching name is handled, so duplicates are each priced and
                // repaired separately and each adds to encontrado.
                foreach (var auts in client.GetRoleplay().ObAutos)
                {
                    if (auts.Auto != auto) continue;
                    encontrado++;
                    // The template from GenObAutos supplies the armour value a repaired car is
                    // restored to, and the threshold at which no repair is needed.
                    editor = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(auts.AutoId);
                    // The vehicle is only equipped for the length of this pass; when nothing is
                    // repaired the one driven before is equipped again.
                    client.GetRoleplay().AutoEquipado = auts;
                    if (client.GetRoleplay().AutoEquipado.Estado >= 100 &&
                        client.GetRoleplay().AutoEquipado.Blindaje >=
                        editor.Blindaje)
                    {
                        Session.SendWhisper("El auto de este usuario no necesita reparacion.");
                        client.GetRoleplay().AutoEquipado = conducido;
                        continue;
                    }

                    var blindajeporreparar = 100 - client.GetRoleplay().AutoEquipado.Blindaje;

                    // Example: armour 40 and condition 30 gives (100 - 40) * 2 + (100 - 30) = 190
                    // in-game money.
                    var preciorep =
                        blindajeporreparar * 2 + 100 -
                        client.GetRoleplay().AutoEquipado
                            .Estado;
                    // Example: with the 190 price above, 150 in the wallet takes the failure
                    // branch and the previous car is re-equipped; 200 in the wallet leaves 10.
                    if (client.GetHabbo().Credits >= preciorep)
                    {
                        client.GetRoleplay().AutoEquipado.Estado = 100;
                        client.GetRoleplay().AutoEquipado.Blindaje = editor.Blindaje;
                        client.GetHabbo().Credits -= preciorep;
                        client.GetRoleplay().ActualizarCreditos();
                        Juego.Chat(Session,
                            $"*repara el {auts.Auto} de {client.GetHabbo().Username}*", 6);
                        client.SendWhisper(
                            $"{Session.GetHabbo().Username} reparo tu auto y te cobro {preciorep} billetes.");
                        // A repaired car is unequipped and driving stops, so the saved car is not
                        // restored after a success. The mechanic gains 10 experience and 5
                        // achievement points, and the owner gains 3.
                        client.GetRoleplay().Conduciendo = false;
                        client.GetRoleplay().AutoEquipado = null;
                        client.SendWhisper("Ya puedes conducir tu automovil nuevamente.");
                        NivelesRol.darExperiencia(Session, 10);
                        Session.GetHabbo().GetStats().AchievementPoints += 5;
                        client.GetHabbo().GetStats().AchievementPoints += 3;
                    }
                    else
                    {
                        Juego.Chat(Session,
                            $"*intento reparar el {auts.Garage} de {client.GetHabbo().Username} pero no tiene suficiente dinero*",
                            3);
                        client.SendWhisper($"Necesitas {preciorep} para reparar tu automovil.");
                        client.GetRoleplay().AutoEquipado = conducido;
                    }
                }

                // When no name matched, both players are told, and the cooldown below still
                // applies.
                if (encontrado == 0)
                {
                    Juego.Chat(Session,
                        $"*intento reparar un auto de {client.GetHabbo().Username} pero no se encontro dicho automovil*",
                        1);
                    client.SendWhisper(
                        "Al parecer el auto que solicitaste su reparación no fue encontrado por el mecanico.");
                }

                Session.GetRoleplay().MultiplesColisiones["reparar_auto"] = 15;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
