/*
 * Lets an on-duty workshop employee, or a holder of the company-commands right, apply an upgrade
 * to the car another player is driving. The command checks its arguments, that the target is
 * online, that the caller is in the workshop room and next to the target, that the target is
 * driving, and a per-caller cooldown. It then scans the "Auto" category of the upgrade catalogue
 * for entries matching the given car and upgrade codes. For each match it charges the target,
 * copies the upgrade's fields onto the equipped car, then unequips and re-equips the car. After
 * the scan the caller's "mejorar_auto" cooldown is set to 15.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Mejoras;
using System.Linq;
using System.Threading;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class MejorarAutoComando : IChatCommand
    {
        public string PermissionRequired => "comando_taller_mejorar_auto";

        public string Parameters => "%usuario% %auto% %mejora%";

        public string Description => "Mejorar automovil.";

        /// <summary>
        /// Params[0] is the command word, so exactly four entries are required: command, target
        /// username, car code and upgrade code.
        /// </summary>
        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Without the company-commands right, a player with no company is dropped silently,
            // before any usage whisper is sent.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
                if (Session.GetRoleplay().Empresa == null)
                    return;

            // A player who has a company but is not a working workshop employee falls past this
            // whole block and gets no message.
            if ((Session.GetHabbo().GetPermissions().HasRight("comandos_empresas")) || (Juego.EmpleoPermiso(Session, "taller") && Session.GetRoleplay().Trabajando))
            {
                if ((Params.Length != 4)) { Session.SendWhisper("Uso del comando - :mejorarauto %usuario% %auto% %mejora%", 1); return; }

                // The length guards are always true here, because the count was already checked to
                // be four.
                string TargetUser = Params.Length >= 1 ? Params[1] : "";
                string AutoTipo = Params.Length >= 2 ? Params[2] : "";
                string MejoraTipo = Params.Length >= 3 ? Params[3] : "";

                // These counters pick the closing whisper: AutoEncontrado stays 0 when the
                // equipped car's code differs from the argument, and MejoraEncontrada stays 0 when
                // no catalogue entry matches both codes.
                int AutoEncontrado = 0;
                int MejoraEncontrada = 0;

                GameClients.GameClient Usuario = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(TargetUser);
                RoomUser RoomUsuario = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                // The target's room user is looked up in the caller's room, so it is null when the
                // target is elsewhere, and it is passed to the adjacency check in that state.
                RoomUser TargetRoomUsuario = Usuario != null && Usuario.GetHabbo() != null ? Room.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Id) : null;

                if (Usuario == null || Usuario.GetHabbo() == null) { Session.SendWhisper("El usuario no fue encontrado.", 1); return; }

                if ((Usuario.GetHabbo().Username == Session.GetHabbo().Username)) { Session.SendWhisper("No puedes mejorar tu mismo tu auto.", 1); return; }

                if (Session.GetHabbo().CurrentRoomId != Juego.SalaTaller) { Session.SendWhisper("Necesitas estar en el taller.", 1); return; }

                // The last argument is the allowed distance, here 1.
                if (!Session.GetRoleplay().DistanciaUsuario(RoomUsuario, TargetRoomUsuario, 1)) { Session.SendWhisper("Necesitas estar junto al usuario para mejorar su auto.", 1); return; }

                if (!Usuario.GetRoleplay().Conduciendo || Usuario.GetRoleplay().AutoEquipado == null) { Session.SendWhisper(Usuario.GetHabbo().Username + " debe estar debajo de su automovil para realizar una mejora.", 1); return; }

                // The cooldown entry is created at 0 on first use. Any positive value blocks the
                // command and is shown out of 15, the value assigned at the end.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mejorar_auto")) { Session.GetRoleplay().MultiplesColisiones.Add("mejorar_auto", 0); }
                if (Session.GetRoleplay().MultiplesColisiones["mejorar_auto"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["mejorar_auto"] + "/15]", 1); return; }

                // Only the car currently equipped is compared, so owning another car of this type
                // does not count.
                if (Usuario.GetRoleplay().AutoEquipado.Auto == AutoTipo)
                {
                    AutoEncontrado += 1;

                    // Returning here skips the cooldown assignment at the end, as do all the
                    // earlier returns.
                    if (Usuario.GetRoleplay().AutoEquipado.Estado == 0)
                    {
                        Session.SendWhisper("El auto de este usuario necesita reparacion.", 1);
                        return;
                    }

                    // Every catalogue entry matching both codes is processed in turn, so several
                    // matches would each charge and apply.
                    foreach (EstructuraMejora Mejora in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Auto"))
                    {
                        if (Mejora.CodigoMejora == MejoraTipo && Mejora.BaseMejora == AutoTipo)
                        {
                            MejoraEncontrada += 1;

                            // Both balances must cover the cost. For example, 500 credits against
                            // a cost of 600 fails even if the points are enough. The loop then
                            // continues, and because MejoraEncontrada was already incremented, the
                            // "no upgrades" whisper is not sent.
                            if ((Usuario.GetHabbo().Credits < Mejora.CostoCreditos) || (Usuario.GetHabbo().GOTWPoints < Mejora.CostoRoles))
                            {
                                Juego.Chat(Session, "*intento mejorar el " + AutoTipo + " de " + Usuario.GetHabbo().Username + " pero no tiene suficiente dinero*", 3);
                                Usuario.SendWhisper("Necesitas $" + Mejora.CostoCreditos + " billetes y " + Mejora.CostoRoles + " roles para adquirir esta mejora.", 1);
                                continue;
                            }

                            // Re-applying the upgrade code the car already carries is refused
                            // before anything is charged.
                            if (Mejora.CodigoMejora == Usuario.GetRoleplay().AutoEquipado.Mejora)
                            {
                                Juego.Chat(Session, "*intento mejorar el " + AutoTipo + " de " + Usuario.GetHabbo().Username + " pero ya tiene esa mejora*", 3);
                                Usuario.SendWhisper("Tu automovil ya tiene la mejora " + Mejora.NombreMejora, 1);
                                continue;
                            }

                            // The caller receives the experience before payment is taken; the
                            // balance checks above have already passed.
                            NivelesRol.darExperiencia(Session, 10);
                            Usuario.GetRoleplay().HacerMejora(Mejora);
                            // The upgrade's effect, furni, image and code are written onto the
                            // equipped car object.
                            Usuario.GetRoleplay().AutoEquipado.Efecto = Mejora.Efecto;
                            Usuario.GetRoleplay().AutoEquipado.FurniId = Mejora.Furni;
                            Usuario.GetRoleplay().AutoEquipado.Imagen = Mejora.Imagen;
                            Usuario.GetRoleplay().AutoEquipado.Mejora = Mejora.CodigoMejora;

                            // Each balance is touched only when its cost is positive; a credit
                            // change is followed by ActualizarCreditos.
                            if (Mejora.CostoCreditos > 0)
                            {
                                Usuario.GetHabbo().Credits -= Mejora.CostoCreditos;
                                Usuario.GetRoleplay().ActualizarCreditos();
                            }

                            if (Mejora.CostoRoles > 0)
                            {
                                Usuario.GetHabbo().GOTWPoints -= Mejora.CostoRoles;
                                // The notification carries the new balance and the change as a
                                // negative number. For example, 40 points with a cost of 15 sends
                                // 25 and -15.
                                Usuario.SendPacket(new HabboActivityPointNotificationComposer(Usuario.GetHabbo().GOTWPoints, 0 - Mejora.CostoRoles, 103));
                            }

                            Juego.Chat(Session, "*realizo una mejora al automovil de " + Usuario.GetHabbo().Username + "*", 6);

                            // The two sleeps block the handling thread for about one second while
                            // the target is dismounted, their effect is reset to 0, and then
                            // remounted.
                            Thread.Sleep(500);
                            Usuario.GetRoleplay().AutoEquipado = null;
                            Usuario.GetRoleplay().Conduciendo = false;
                            Usuario.GetHabbo().Effects().ApplyEffect(0);
                            Thread.Sleep(500);

                            // Every owned car whose Auto equals AutoTipo is equipped in turn, so
                            // with several matches the last one stays equipped and each one
                            // triggers a chat line.
                            foreach (RolAutos AutoCoche in Usuario.GetRoleplay().ObAutos)
                            {
                                if (AutoCoche.Auto == AutoTipo)
                                {
                                    Usuario.GetRoleplay().AutoEquipado = AutoCoche;
                                    Usuario.GetRoleplay().Conduciendo = true;
                                    Juego.Chat(Usuario, "*se sube a su " + Mejora.NombreMejora + "*", 25);
                                    Usuario.GetHabbo().Effects().ApplyEffect(AutoCoche.Efecto);
                                }
                            }

                            // The caller and the target each gain 10 achievement points for each
                            // upgrade applied.
                            Session.GetHabbo().GetStats().AchievementPoints += 10;
                            Usuario.GetHabbo().GetStats().AchievementPoints += 10;
                        }
                    }
                }

                if (AutoEncontrado == 0)
                {
                    Juego.Chat(Session, "*intento realizar una mejora a un automovil de " + Usuario.GetHabbo().Username + " pero no se encontro dicho automovil*", 3);
                    Session.SendWhisper("El automovil '" + AutoTipo + "' no fue econtrado.", 1);
                }
                else if (MejoraEncontrada == 0)
                {
                    Juego.Chat(Session, "*intento realizar una mejora a un automovil de " + Usuario.GetHabbo().Username + " pero no se encontraron mejoras para este modelo*", 3);
                    Session.SendWhisper("El automovil '" + AutoTipo + "' no tiene mejoras.", 1);
                }

                // This runs after every search that got this far, failed or not, and raises
                // CheckingMultiCooldown alongside the new value.
                Session.GetRoleplay().MultiplesColisiones["mejorar_auto"] = 15;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
