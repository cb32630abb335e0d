/*
 * Hires an online player into a company position chosen by company id and position number. Holders
 * of the comandos_empresas right pick both numbers and may move a player who already has a job.
 * Other callers must be a company's manager (Gerente); they can only hire someone in their own
 * room who has no job, and only at position 1 of their own company. After the checks, one joined
 * query must return a row, which is loaded into the target's Empresa and saved, and a cooldown of
 * 15 under "contratar" is started.
 */
using Plus.Communication.Packets.Outgoing;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Roleplay;
using System;
using System.Data;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ContratarComando : IChatCommand
    {
        public string PermissionRequired => "comando_trabajo_contratar";

        public string Parameters => "%usuario% %empleo% %puesto%";

        public string Description => "Dar trabajo.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Callers without the right must have a company whose Gerente flag is set; anyone else
            // is dropped with no message, before the parameter count is even checked.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && (Session.GetRoleplay().Empresa == null || !Session.GetRoleplay().Empresa.Gerente)) return;

            if (Params.Length != 4)
            {
                Session.SendWhisper("Uso del comando - :contratar %usuario% %empleo% %puesto%");
                return;
            }

            // The cooldown entry is created at 0 on first use, so the indexer read below cannot
            // throw KeyNotFoundException.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("contratar"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("contratar", 0);
            }

            // Any positive counter blocks the command; the whisper shows the remaining value out
            // of 15.
            if (Session.GetRoleplay().MultiplesColisiones["contratar"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["contratar"] + "/15]");
                return;
            }

            string Usuario = Params.Length >= 1 ? Params[1] : string.Empty;
            // The Empleo and Puesto arguments are parsed only for holders of the right. Managers'
            // values are ignored and replaced by their company id and position 1. A non-numeric
            // argument gets the usage message.
            int Empleo = Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") ? 0 : Session.GetRoleplay().Empresa.Id;
            int Puesto = 1;
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && (!int.TryParse(Params[2], out Empleo) || !int.TryParse(Params[3], out Puesto)))
            {
                Session.SendWhisper("Uso del comando - :contratar %usuario% %empleo% %puesto%");
                return;
            }

            if (string.IsNullOrEmpty(Usuario))
            {
                Session.SendWhisper("El usuario no es valido.");
                return;
            }

            // Both numbers must be positive; for example ":contratar name 3 0" stops here because
            // the position is 0.
            if (Empleo < 1 || Puesto < 1)
            {
                Session.SendWhisper("El empleo o puesto no es valido.");
                return;
            }

            GameClient Client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);

            if (Client == null)
            {
                Session.SendWhisper("No se encontro el usuario.");
                return;
            }

            // Only callers without the right are limited to targets in their own room.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas")  && Client.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("El usuario no se encuentra en esta sala.");
                return;
            }

            if (Client.GetRoleplay().Empresa != null)
            {
                if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
                {
                    Session.SendWhisper("Este usuario ya tiene un empleo.");
                    return;
                }

                // A right holder may reassign someone already employed, but not to the exact
                // company and position they already hold.
                if (Client.GetRoleplay().Empresa.Id == Empleo && Client.GetRoleplay().Empresa.Puesto == Puesto)
                {
                    Session.SendWhisper(Client.GetHabbo().Username + " ya tiene este empleo.");
                    return;
                }
            }

            if (Client.GetRoleplay().Trabajando)
            {
                Session.SendWhisper("El usuario debe dejar de trabajar", 0);
                return;
            }

            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // The join ties each position row to its company through id_empleo, so one row
                // carries both the company name (empresa) and the position name (puesto_nombre)
                // used in the messages below.
                dbClient.SetQuery("SELECT a.*,b.* FROM rol_empresas AS a JOIN rol_empresas_puestos AS b ON (a.id = b.id_empleo) WHERE b.id_empleo = @empleo AND b.id_empleo_puesto = @empleopuesto");

                dbClient.AddParameter("empleo", Empleo);
                dbClient.AddParameter("empleopuesto", Puesto);

                // GetRow gives null when no position matches the pair, and this is the only check
                // that the company and position exist.
                DataRow Consulta = dbClient.GetRow();

                if (Consulta != null)
                {
                    Client.GetRoleplay().Empresa = Client.GetRoleplay().CargarEmpresas(Consulta);
                    Client.GetRoleplay().GuardarEstadoEmpleo();
                }

                // Turnos is cleared whether or not a matching row was found.
                Client.GetRoleplay().Turnos = 0;

                if (Consulta == null)
                {
                    Session.SendWhisper("El empleo o puesto no es valido.");
                }
                else
                {
                    Juego.Chat(Session, "*contrato a " + Client.GetHabbo().Username + " en " + Consulta["empresa"] + " - " + Consulta["puesto_nombre"].ToString() + "*", 23);
                    Client.SendWhisper("Acabas de ser contratado en " + Consulta["empresa"] + " - " + Consulta["puesto_nombre"].ToString());
                }
            }

            // The cooldown starts even when the lookup found nothing, but not after any of the
            // early returns above.
            Session.GetRoleplay().MultiplesColisiones["contratar"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
