/*
 * Builds a 21-field comma-separated profile string. The fields are name, look, creation date,
 * achievement score, online status, level, experience, experience needed, health, maximum health,
 * energy, three company fields, four mafia fields and three relationship fields. One overload
 * reads an online client's in-memory data. The other reads a user id from the database, together
 * with a DataRow that supplies the job, mafia and relationship ids. Both use "na", or 0 for the
 * mafia id, where the user has no company, mafia or partner.
 */
using System;
using System.Data;
using Plus.HabboHotel.Achievements;
using Plus.HabboHotel.GameClients;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Users;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Roleplay;
using Mafias = Plus.HabboHotel.Roleplay.Mafias;

namespace Plus.Sockets.Eventos
{
    public class PerfilUsuario
    {
        public static string DevolverDatosPerfil(GameClient Usuario)
        {
            Group empresa = null;

            // AccountCreated is treated as Unix seconds, so a value of 86400 formats as
            // 02/01/1970.
            DateTime accountCreated = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(Usuario.GetHabbo().AccountCreated);
            string avatarLook, avatarName = Usuario.GetHabbo().Username;
            avatarLook = Usuario.GetHabbo().Look;
            int achievementScore = Usuario.GetHabbo().GetStats().AchievementPoints;
            // This overload handles a connected client, so the status field is always "Conectado".
            string lastOnline = "Conectado";
            int nivelRP = Usuario.GetRoleplay().Nivel;
            int experienciaRP = Usuario.GetRoleplay().Experiencia;
            int experienciaMaximaRP;
            int vidaRP = Usuario.GetRoleplay().Vida;
            int vidaMaxRP = Usuario.GetRoleplay().VidaMaxima;
            int energiaRP = Usuario.GetRoleplay().Energia;
            
            string empresaImg = "na", empresaNombre = "na", empresaPuesto = "na";
            int mafiaId = 0;
            string mafiaPlaca = "na", mafiaNombre = "na", mafiaPuesto = "na";
            string tipoRelacion = "na", nombreRelacion = "na", lookRelacion = "na";

            Plus.HabboHotel.GameClients.GameClient UsuarioRelacion;

            // EMPRESA
            if (Usuario.GetRoleplay().Empresa != null)
            {
                // The company fields are filled only when the group manager knows the Empresa id;
                // the job title comes from the in-memory Empresa.
                if (PlusEnvironment.GetGame().GetGroupManager().TryGetGroup(Usuario.GetRoleplay().Empresa.Id, out empresa))
                {
                    empresaImg = empresa.Badge;
                    empresaNombre = empresa.Name;
                    empresaPuesto = Usuario.GetRoleplay().Empresa.PuestoNombre;
                }
            }

            // MAFIA
            if (Usuario.GetRoleplay().MiMafia != null)
            {
                mafiaId = Usuario.GetRoleplay().MiMafia.Id;
                mafiaPlaca = Usuario.GetRoleplay().MiMafia.Placa;
                mafiaNombre = Usuario.GetRoleplay().MiMafia.Nombre;
                mafiaPuesto = Mafias.Mafias.ObtenerPuesto(Usuario.GetRoleplay().MiMafia.Id, Usuario.GetRoleplay().MafiaPuesto);
            }

            // RELACION
            if (Usuario.GetRoleplay().RelacionId > 0)
            {
                // A type equal to Relaciones.Matrimonio gives "Matrimonio", and any other value
                // gives "Novios".
                if (Usuario.GetRoleplay().TipoRelacion == (int)Relaciones.Matrimonio)
                {
                    tipoRelacion = "Matrimonio";
                }
                else
                {
                    tipoRelacion = "Novios";
                }
                // An online partner is read from the live client; otherwise username and look come
                // from the users table.
                UsuarioRelacion = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Usuario.GetRoleplay().RelacionId);
                if (UsuarioRelacion != null)
                {
                    nombreRelacion = UsuarioRelacion.GetHabbo().Username;
                    lookRelacion = UsuarioRelacion.GetHabbo().Look;
                }
                else
                {

                    DataRow getRelacion;
                    using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                    {
                        dbClient.SetQuery("SELECT `username`,`look` FROM `users` WHERE `id` = @idrelacion LIMIT 1");
                        dbClient.AddParameter("idrelacion", Usuario.GetRoleplay().RelacionId);
                        getRelacion = dbClient.GetRow();
                        nombreRelacion = getRelacion["username"].ToString();
                        lookRelacion = getRelacion["look"].ToString();
                    }
                }
            }

            // Levels 25 and up show 100; below that, the experience needed is the table entry for
            // the next level, so level 3 reads niveles[4].
            if (nivelRP >= 25)
                experienciaMaximaRP = 100;
            else
                experienciaMaximaRP = NivelesRol.niveles[Usuario.GetRoleplay().Nivel + 1];

            string todoPerfil = avatarName + "," + avatarLook + "," + accountCreated.ToString("dd/MM/yyyy") + "," + achievementScore + "," + lastOnline + "," +
                nivelRP + "," + experienciaRP + "," + experienciaMaximaRP + "," + vidaRP + "," + vidaMaxRP + "," + energiaRP + "," +
                empresaImg + "," + empresaNombre + "," + empresaPuesto + "," +
                mafiaId + "," + mafiaPlaca + "," + mafiaNombre + "," + mafiaPuesto + "," +
                tipoRelacion + "," + nombreRelacion + "," + lookRelacion;

            return todoPerfil;
        }

        /// <summary>
        /// BDPerfil must contain id_empleo, id_empleo_puesto, id_mafia, id_mafia_puesto,
        /// id_relacion and relacion. One query adapter is reused for every lookup, each SetQuery
        /// replacing the previous one.
        /// </summary>
        public static string DevolverDatosPerfil(int Usuario, DataRow BDPerfil)
        {
            Group empresa = null;

            string empresaImg = "na", empresaNombre = "na", empresaPuesto = "na";
            int mafiaId = 0;
            string mafiaPlaca = "na", mafiaNombre = "na", mafiaPuesto = "na";
            string tipoRelacion = "na", nombreRelacion = "na", lookRelacion = "na";

            DataRow _getUser;
            DataRow _getUserStats;
            DataRow _getUserRP;
            DataRow _getEmpleoPuesto;
            DataRow _getUsuarioRelacion;

            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT `username`,`look`,`online`,`account_created`,`last_online` FROM `users` WHERE `id` = @idusuario LIMIT 1");
                dbClient.AddParameter("idusuario", Usuario);
                _getUser = dbClient.GetRow();

                dbClient.SetQuery("SELECT `AchievementScore` FROM `user_stats` WHERE `id` = @idusuario LIMIT 1");
                dbClient.AddParameter("idusuario", Usuario);
                _getUserStats = dbClient.GetRow();

                dbClient.SetQuery("SELECT `nivel`,`experiencia`,`vida_actual`,`vida_maxima`,`energia` FROM `rol_usuarios` WHERE `id` = @idusuario LIMIT 1");
                dbClient.AddParameter("idusuario", Usuario);
                _getUserRP = dbClient.GetRow();

                // The job title row is matched on both the job id and the rank id from BDPerfil.
                dbClient.SetQuery("SELECT `puesto_nombre` FROM `rol_empresas_puestos` WHERE `id_empleo` = @idempleo AND `id_empleo_puesto` = @idpuesto");
                dbClient.AddParameter("idempleo", Convert.ToInt32(BDPerfil["id_empleo"]));
                dbClient.AddParameter("idpuesto", Convert.ToInt32(BDPerfil["id_empleo_puesto"]));
                _getEmpleoPuesto = dbClient.GetRow();

        // EMPRESA
        if (PlusEnvironment.GetGame().GetGroupManager().TryGetGroup(Convert.ToInt32(BDPerfil["id_empleo"]), out empresa))
                {
                    // This runs only when the group manager holds a group whose id equals
                    // id_empleo.
                    empresaImg = empresa.Badge;
                    empresaNombre = empresa.Name;
                    empresaPuesto = _getEmpleoPuesto["puesto_nombre"].ToString();
                }

                // MAFIA
                if (Mafias.Mafias.ObtenerNombre(Convert.ToInt32(BDPerfil["id_mafia"])) != null)
                {
                    // The mafia counts as present when ObtenerNombre returns a name for id_mafia.
                    mafiaId = Convert.ToInt32(BDPerfil["id_mafia"].ToString());
                    mafiaPlaca = Mafias.Mafias.ObtenerPlaca(Convert.ToInt32(BDPerfil["id_mafia"]));
                    mafiaNombre = Mafias.Mafias.ObtenerNombre(Convert.ToInt32(BDPerfil["id_mafia"]));
                    mafiaPuesto = Mafias.Mafias.ObtenerPuesto(Convert.ToInt32(BDPerfil["id_mafia"]), Convert.ToInt32(BDPerfil["id_mafia_puesto"]));
                }

                // RELACION
                if (Convert.ToInt32(BDPerfil["id_relacion"]) > 0)
                {
                    if (Convert.ToInt32(BDPerfil["relacion"]) == (int)Relaciones.Matrimonio)
                    {
                        tipoRelacion = "Matrimonio";
                    }
                    else
                    {
                        tipoRelacion = "Novios";
                    }

                    GameClient UsuarioRelacion = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Convert.ToInt32(BDPerfil["id_relacion"]));
                    if (UsuarioRelacion != null)
                    {
                        nombreRelacion = UsuarioRelacion.GetHabbo().Username;
                        lookRelacion = UsuarioRelacion.GetHabbo().Look;
                    }
                    else
                    {
                        // The database fallback for an offline partner leaves "na" when no users
                        // row matches.
                        dbClient.SetQuery("SELECT `username`,`look` FROM `users` WHERE `id` = @idrelacion LIMIT 1");
                        dbClient.AddParameter("idrelacion", Convert.ToInt32(BDPerfil["id_relacion"]));
                        _getUsuarioRelacion = dbClient.GetRow();
                        if (_getUsuarioRelacion != null)
                        {
                            nombreRelacion = _getUsuarioRelacion["username"].ToString();
                            lookRelacion = _getUsuarioRelacion["look"].ToString();
                        }
                        else
                        {
                            nombreRelacion = "na";
                            lookRelacion = "na";
                        }
                    }
                }
            }

            // Both timestamps are Unix seconds, added to 1970-01-01.
            DateTime accountCreated = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(Convert.ToDouble(_getUser["account_created"]));
            DateTime lastOnline = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(Convert.ToDouble(_getUser["last_online"]));
            string avatarName = Convert.ToString(_getUser["username"]);
            string avatarLook = Convert.ToString(_getUser["look"]);

            string achievementScore;
            // A user with no user_stats row shows a score of "0".
            if (_getUserStats != null)
                achievementScore = Convert.ToString(_getUserStats["AchievementScore"]);
            else
                achievementScore = "0";

            int nivelRP;
            int experienciaRP;
            int vidaRP;
            int vidaMaxRP;
            int energiaRP;
            int experienciaMaximaRP;

            // A user with no rol_usuarios row is shown with level 1, 0 experience, and 100 health,
            // maximum health and energy.
            if (_getUserRP != null)
            {
                nivelRP = Convert.ToInt32(_getUserRP["nivel"]);
                experienciaRP = Convert.ToInt32(_getUserRP["experiencia"]);
                vidaRP = Convert.ToInt32(_getUserRP["vida_actual"]);
                vidaMaxRP = Convert.ToInt32(_getUserRP["vida_maxima"]);
                energiaRP = Convert.ToInt32(_getUserRP["energia"]);
            }
            else
            {
                nivelRP = 1;
                experienciaRP = 0;
                vidaRP = 100;
                vidaMaxRP = 100;
                energiaRP = 100;
            }

            if (nivelRP >= 25)
                experienciaMaximaRP = 100;
            else
                experienciaMaximaRP = NivelesRol.niveles[nivelRP + 1];

            string lastOnlineDate;
            // The online column is compared as the string "1"; any other value shows the
            // last_online date as dd/MM/yyyy.
            if (Convert.ToString(_getUser["online"]) == "1")
                lastOnlineDate = "Conectado";
            else
                lastOnlineDate = lastOnline.ToString("dd/MM/yyyy");

            
            string todoPerfil = avatarName + "," + avatarLook + "," + accountCreated.ToString("dd/MM/yyyy") + "," + achievementScore + "," + lastOnlineDate + "," +
                nivelRP + "," + experienciaRP + "," + experienciaMaximaRP + "," + vidaRP + "," + vidaMaxRP + "," + energiaRP + "," +
                empresaImg + "," + empresaNombre + "," + empresaPuesto + "," +
                mafiaId + "," + mafiaPlaca + "," + mafiaNombre + "," + mafiaPuesto + "," +
                tipoRelacion + "," + nombreRelacion + "," + lookRelacion;

            return todoPerfil;
        }
    }
}
