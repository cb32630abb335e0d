/*
 * Lets a worker offer a weapon or a protection to another player in the same room. Execute runs a
 * chain of guards in order: permission or armory shift, armory room, argument count, a per-command
 * cooldown, target lookup, same room, and not selling to oneself. It stops with a whisper at the
 * first guard that fails. A passing sale only writes offer fields on the target's roleplay state
 * and announces it; no money moves here. The seller then earns achievement progress and 5 points,
 * and the "vender_arma" counter is set to 10, so further calls are refused while it stays above
 * zero.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class VenderArmaComando : IChatCommand
    {
        public string PermissionRequired => "comando_ventas_vender_arma";
        public string Parameters => "%usuario% %arma%";
        public string Description => "Vender arma a un usuario.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Holders of the "comandos_empresas" right skip the job test. Everyone else needs a
            // company, the "armeria" job permission and an active shift. A caller who fails both
            // gets no reply at all, because there is no else branch.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Session.GetRoleplay().Empresa != null && (Juego.EmpleoPermiso(Session, "armeria") && Session.GetRoleplay().Trabajando)))
            {
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaArmeria)
                {
                    Session.SendWhisper("Necesitas estar en la armeria.");
                    return;
                }

                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando - :venderarma %usuario% %arma%");
                    return;
                }

                // The counter entry is created at 0 on first use, so the indexer below always
                // finds the key.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("vender_arma"))
                    Session.GetRoleplay().MultiplesColisiones.Add("vender_arma", 0);
                if (Session.GetRoleplay().MultiplesColisiones["vender_arma"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["vender_arma"] + "/10]");
                    return;
                }

                // After the exact-length check, Params has three entries, so both indexes exist
                // and the fallbacks to "" are never taken. Params[0] is not read.
                var objetivo_nombre = Params.Length >= 1 ? Params[1] : "";
                var arma = Params.Length >= 2 ? Params[2] : "";

                if (string.IsNullOrEmpty(objetivo_nombre) || string.IsNullOrEmpty(arma))
                {
                    Session.SendWhisper("No se encontro el usuario o el arma.");
                    return;
                }

                GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(objetivo_nombre);
                if (Target == null)
                {
                    Session.SendWhisper("No se encontro el usuario.");
                    return;
                }

                if (Session.GetHabbo().CurrentRoomId != Target.GetHabbo().CurrentRoomId)
                {
                    Session.SendWhisper("El usuario no se encuentra en la sala.");
                    return;
                }

                if (Session.GetHabbo().Username == Target.GetHabbo().Username)
                {
                    Session.SendWhisper("No puedes venderte algo a ti mismo.");
                    return;
                }

                // This comparison is exact and case-sensitive, so "Proteccion" falls through to
                // the weapon lookup. The $20 price exists only in the message text.
                if (arma == "proteccion" || arma == "protecciones")
                {
                    Target.GetRoleplay().OfertaProteccion = true;
                    Target.GetRoleplay().UltimaOferta = TipoOferta.Proteccion;
                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Ventas", 1);
                    Juego.Chat(Session, $"le esta vendiendo a {Target.GetHabbo().Username} una proteccion por $20*", 6);
                    Target.SendWhisper($"Recibiste una oferta de una proteccion por $20, usa :aceptar para comprar o ignora este mensaje.");
                } else
                {
                    var info_arma = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(arma);
                    if (info_arma == null)
                    {
                        Session.SendWhisper("No se encontro el arma.");
                        return;
                    }
                    if (!info_arma.Venta)
                    {
                        Session.SendWhisper("Esta arma no esta a la venta.", 0);
                        return;
                    }
                    // The seller is already confined to Juego.SalaArmeria, so a weapon passes only
                    // when its SalaVenta is that same room.
                    if (info_arma.SalaVenta != Session.GetHabbo().CurrentRoomId)
                    {
                        Session.SendWhisper("En este lugar no vendes este articulo.", 0);
                        return;
                    }

                    Target.GetRoleplay().OfertaArma = info_arma;
                    // UltimaOferta holds a single kind, so this replaces whatever kind the target
                    // was last offered. Earlier offer fields such as OfertaProteccion keep their
                    // values.
                    Target.GetRoleplay().UltimaOferta = TipoOferta.Armas;
                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Ventas", 1);
                    Juego.Chat(Session, $"le esta vendiendo a {Target.GetHabbo().Username} la arma {info_arma.Arma} por ${info_arma.CostoCreditos} y {info_arma.CostoRoles} roles*", 6);
                    Target.SendWhisper($"Recibiste una oferta de {info_arma.Arma} por ${info_arma.CostoCreditos} billetes y {info_arma.CostoRoles} roles, usa :aceptar para comprarla o ignora este mensaje.");
                }

                HabboStats stats = Session.GetHabbo().GetStats();
                stats.AchievementPoints += 5;
                // Both successful branches reach this point, while a failed sale returns earlier
                // and leaves the counter at 0.
                Session.GetRoleplay().MultiplesColisiones["vender_arma"] = 10;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
