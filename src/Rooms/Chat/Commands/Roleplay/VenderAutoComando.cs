/*
 * Lets a car-dealership worker, or a holder of the company-commands right, offer a car to another
 * online player. Execute checks, in order: the right or shift, the dealership room, the argument
 * count, the "vender_auto" cooldown, the target, the car record, the shared room, that the target
 * has no equipped car, self-sale, and whether the car is for sale. It whispers and stops at the
 * first failure. A passing offer is stored on the target's roleplay state and announced in chat.
 * The seller then gets 5 points, achievement progress and a cooldown counter of 15.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class VenderAutoComando : IChatCommand
    {
        public string PermissionRequired => "comando_ventas_vender_auto";
        public string Parameters => "%usuario% %auto%";
        public string Description => "Vender auto a un usuario.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Session.GetRoleplay().Empresa != null && (Juego.EmpleoPermiso(Session, "automotriz") && Session.GetRoleplay().Trabajando)))
            {
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaAutomotriz)
                {
                    Session.SendWhisper("No te encuentras en la automotriz.");
                    return;
                }

                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando - :venderauto %usuario% %auto%");
                    return;
                }

                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("vender_auto"))
                    Session.GetRoleplay().MultiplesColisiones.Add("vender_auto", 0);
                if (Session.GetRoleplay().MultiplesColisiones["vender_auto"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["vender_auto"] + "/10]");
                    return;
                }

                var objetivo_nombre = Params.Length >= 1 ? Params[1] : "";
                // The length check above allows exactly three entries, so Params[2] is the only
                // parameter at or past index 2.
                var auto_nombre = Params.Length >= 2 ? CommandManager.MergeParams(Params, 2) : "";

                if (string.IsNullOrEmpty(objetivo_nombre) || string.IsNullOrEmpty(auto_nombre))
                {
                    Session.SendWhisper("No se encontro el usuario o el auto.");
                    return;
                }

                GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(objetivo_nombre);
                if (Target == null)
                {
                    Session.SendWhisper("No se encontro el usuario.");
                    return;
                }

                // The car is looked up before the same-room test, so a missing car is reported
                // even when the target is elsewhere.
                var info_auto = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(auto_nombre);
                if (info_auto == null)
                {
                    Session.SendWhisper("No se encontro el auto.");
                    return;
                }

                if (Session.GetHabbo().CurrentRoomId != Target.GetHabbo().CurrentRoomId)
                {
                    Session.SendWhisper("El usuario no se encuentra en la sala.");
                    return;
                }

                // Any non-null AutoEquipado blocks the sale, whichever car it is.
                if (Target.GetRoleplay().AutoEquipado != null)
                {
                    Session.SendWhisper($"{Target.GetHabbo().Username} debe estar debajo de su automovil actual para comprar uno nuevo.");
                    return;
                }

                if (Session.GetHabbo().Username == Target.GetHabbo().Username)
                {
                    Session.SendWhisper("No puedes venderte algo a ti mismo", 0);
                    return;
                }

                if (!info_auto.Venta)
                {
                    Session.SendWhisper("Lo sentimos este auto no esta a la venta.", 0);
                    return;
                }

                // No further check follows, so from here every step runs in turn: points, offer
                // fields, chat line, whisper, achievement and cooldown.
                var stats = Session.GetHabbo().GetStats();
                stats.AchievementPoints += 5;
                Target.GetRoleplay().OfertaAuto = info_auto;
                Target.GetRoleplay().UltimaOferta = TipoOferta.Autos;
                Juego.Chat(Session, $"le esta vendiendo a {Target.GetHabbo().Username} el auto {info_auto.Auto} por ${info_auto.Costo}*", 6);
                Target.SendWhisper($"Recibiste una oferta de {info_auto.Auto} por ${info_auto.Costo}, usa :aceptar para comprar este auto o ignora este mensaje.");
                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Ventas", 1);
                // A value of 15 makes the guard at the top refuse the next calls until the counter
                // is brought back to 0.
                Session.GetRoleplay().MultiplesColisiones["vender_auto"] = 15;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
