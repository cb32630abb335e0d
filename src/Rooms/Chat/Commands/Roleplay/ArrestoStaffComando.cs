/*
 * Staff chat command that jails an online player for a given number of minutes. Execute checks the
 * two arguments and finds the target among connected clients, refusing self-targeting or a player
 * who is already jailed. It stores any equipped car and weapon, stops the timed activities it
 * checks, ends an escape the target takes part in, and clears the wanted state. Only then does it
 * set the arrest fields, create the "prision" timer and move the player to the prison room. Last,
 * it reports the arrest to the room chat, the police radio, both players' weekly counters and the
 * target.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.HabboHotel.Rooms.Chat.Commands.Roleplay;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using System;
using System.Linq;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ArrestoStaffComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_arresto"; }
        }

        public string Parameters
        {
            get { return "%usuario% %minutos%"; }
        }

        public string Description
        {
            get { return "Arrestar usuario."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Params[0] holds the command word, so exactly three entries means user and minutes;
            // any other count only whispers the usage text.
            if (Params.Length != 3)
            {
                Session.SendWhisper("Uso del comando - :arrestostaff %usuario% %tiempo%");
                return;
            }

            string Username = Params.Length >= 1 ? Params[1] : "";
            int Tiempo = 0;

            if (string.IsNullOrEmpty(Username))
            {
                Session.SendWhisper("No se encontro el usuario");
                return;
            }

            // A non-numeric minutes value falls through with no reply and no change; any integer
            // that parses, including zero or negative ones, is used as typed.
            if (int.TryParse(Params[2], out Tiempo))
            {
                GameClients.GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);

                // Comparing the Habbo objects stops a staff member from arresting their own
                // account.
                if (client == null || client.GetHabbo() == Session.GetHabbo())
                {
                    Session.SendWhisper("No se encontro el usuario o eres tu mismo");
                    return;
                }

                // An already jailed target is left untouched, so its running sentence is not
                // overwritten.
                if (client.GetRoleplay().Arrestado)
                {
                    Session.SendWhisper("El usuario ya esta arrestado");
                    return;
                }

                // An equipped car is saved back to the owner's collection and parked in the
                // current room; the last argument to Estacionar is true only when that room's
                // description contains "ciudad".
                if (client.GetRoleplay().AutoEquipado != null)
                {
                    client.GetRoleplay().GuardarAutos(client.GetRoleplay().AutoEquipado);

                    if (client.GetHabbo().CurrentRoom.Description.Contains("ciudad"))
                        Juego.Estacionar(client, client.GetHabbo().GetRoomUser(), client.GetHabbo().CurrentRoom, "", true);
                    else
                        Juego.Estacionar(client, client.GetHabbo().GetRoomUser(), client.GetHabbo().CurrentRoom, "", false);
                }

                // The weapon is stored first and then cleared, leaving ArmaEquipada null for the
                // jailed player.
                if (client.GetRoleplay().ArmaEquipada != null)
                {
                    client.GetRoleplay().GuardarArmas(client.GetRoleplay().ArmaEquipada);
                    client.GetRoleplay().ArmaEquipada = null;
                }

                // Each activity block below follows one pattern: the flag is cleared and its time
                // counter reset to 0; the training block also resets its type to Ninguna.
                if (client.GetRoleplay().Trabajando)
                {
                    client.GetRoleplay().Trabajando = false;
                    client.GetRoleplay().TrabajoTiempo = 0;
                }

                if (client.GetRoleplay().Entrenando)
                {
                    client.GetRoleplay().Entrenando = false;
                    client.GetRoleplay().EntrenamientoTiempo = 0;
                    client.GetRoleplay().TipoEntrenamiento = Rol.TiposEntrenamiento.Ninguna;
                }

                if (client.GetRoleplay().CapturandoTerritorio)
                {
                    client.GetRoleplay().CapturandoTerritorio = false;
                    client.GetRoleplay().TerritorioTiempo = 0;
                }

                if (client.GetRoleplay().RobandoCajero)
                {
                    client.GetRoleplay().RobandoCajero = false;
                    client.GetRoleplay().CajeroTiempo = 0;
                }

                if (client.GetRoleplay().Leyendo)
                {
                    client.GetRoleplay().Leyendo = false;
                    client.GetRoleplay().LecturaTiempo = 0;
                }

                if (client.GetRoleplay().RobandoBoveda)
                {
                    client.GetRoleplay().RobandoBoveda = false;
                    client.GetRoleplay().BovedaTiempo = 0;
                }

                // If the target is either escape participant, both shared slots and the Fuga flag
                // are cleared, which ends the escape for the other participant too.
                if (Juego.FugaAyudante == client || Juego.FugaUsuario == client)
                {
                    Juego.FugaAyudante = null;
                    Juego.FugaUsuario = null;
                    Juego.Fuga = false;
                }

                // Before the arrest flag is set, the current look is copied into MiRopa, the
                // wanted level, last room and wanted flag are reset, and the player is removed
                // from the shared wanted list.
                client.GetHabbo().Effects().ApplyEffect(0);
                client.GetRoleplay().MiRopa = client.GetHabbo().Look;
                client.GetRoleplay().NivelBuscado = 0;
                client.GetRoleplay().UltimaSala = 0;
                client.GetRoleplay().Buscado = false;
                Juego.ListaBuscados.Remove(client);

                client.GetRoleplay().Arrestado = true;
                // ArrestadoDurante keeps the minute count exactly as typed; the "prision" timer is
                // created only after the arrest flag is true.
                client.GetRoleplay().ArrestadoDurante = Tiempo;
                client.GetRoleplay().AdmTiempos.CrearTiempo("prision", 1000, false);

                // The transfer to Juego.SalaPrision comes after every state change above.
                Juego.EnviarUsuario(client, Juego.SalaPrision, "");


                // The report lines all use the same parsed minute value, so chat, radio and the
                // target's notification agree.
                Juego.Chat(Session, "*envio a " + client.GetHabbo().Username + " a la prisión durante " + Tiempo + " minutos*", 37);
                Juego.InsertarMovimiento(Session.GetHabbo().Id, client.GetHabbo().Id, 3);
                PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, false, "Arreste a " + client.GetHabbo().Username + " por " + Tiempo + " minutos");

                // Both sides get one weekly tally: an arrest for the caller and an arrested count
                // for the target.
                Session.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Arrestos, 1);
                client.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Arrestado, 1);
                client.SendNotification("Fuiste arrestado por " + Session.GetHabbo().Username + " durante " + Tiempo + " minutos.");
            }
        }
    }
}
