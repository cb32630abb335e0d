/*
 * A staff chat command that reloads one category of an online player's roleplay data from the
 * database: weapons, cars, job or mafia. It expects a username and a category, and returns
 * silently if that username has no connected client. Each branch clears the in-memory value first,
 * so a failed or empty lookup leaves the player with nothing in that category. It then rebuilds
 * the value from database rows, announces the action in the room, whispers the target and sends a
 * staff alert. For job and mafia, a stored id pair that no longer matches any row is reset to zero
 * in rol_usuarios.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using System;
using System.Data;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ActualizarUsuarioComando : IChatCommand
    {
        public string PermissionRequired
        { get { return "comando_staff_actualizar_usuario"; } }

        public string Parameters
        { get { return "%usuario% %categoria%"; } }

        public string Description
        { get { return "Actualizar datos de un usuario"; } }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Params[0] is the command word itself, so exactly three entries means one username
            // and one category; extra words also fail this check.
            if (Params.Length != 3)
            {
                Session.SendWhisper("Uso del comando - :actualizarusuario %usuario% %autos/armas/mafia/empleo/aviones%", 0);
                return;
            }

            string Username = (Params.Length >= 1) ? Params[1] : "";
            string TipoActualizar = (Params.Length >= 2) ? Params[2] : "";

            // The lookup covers every connected client, not just this room; an offline or unknown
            // name ends the command at the else branch below with no message.
            GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            RoomUser TargetUser = null;

            if (TargetClient != null && TargetClient.GetHabbo() != null)
                TargetUser = Room.GetRoomUserManager().GetRoomUserByHabbo(TargetClient.GetHabbo().Id);
            else
                return;

            // The category is lowercased, so "ARMAS" and "armas" take the same branch; "trabajo",
            // "empleo" and "empresa" share one branch.
            switch (TipoActualizar.ToLower())
            {
                case "armas":
                    {
                        // An equipped weapon is unequipped before the reload, because the
                        // dictionary that held it is about to be replaced.
                        if (TargetClient.GetRoleplay().ArmaEquipada != null)
                        {
                            TargetClient.GetRoleplay().ArmaEquipada = null;

                            // The avatar effect is cleared only when no car is equipped either, so
                            // an effect applied while a car is equipped is left in place.
                            if (TargetClient.GetRoleplay().AutoEquipado == null)
                                TargetClient.GetHabbo().Effects().ApplyEffect(0);
                        }

                        TargetClient.GetRoleplay().MisArmas = null;
                        using (var Mysql = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            // The dictionary is keyed by arma_id; Dictionary.Add throws
                            // ArgumentException if two rows share the same arma_id.
                            TargetClient.GetRoleplay().MisArmas = new System.Collections.Generic.Dictionary<int, RolArmas>();
                            Mysql.SetQuery("SELECT * FROM rol_usuarios_armas WHERE usuario_id = @usuarioid");
                            Mysql.AddParameter("usuarioid", TargetClient.GetHabbo().Id);
                            DataTable MyArmasTable = Mysql.GetTable();
                            // A null table leaves MisArmas as an empty dictionary rather than
                            // null.
                            if (MyArmasTable != null)
                            {
                                foreach (DataRow MyWepRow in MyArmasTable.Rows)
                                {
                                    // CargarArma builds each weapon object from its full row,
                                    // because the query selects every column.
                                    TargetClient.GetRoleplay().MisArmas.Add(Convert.ToInt32(MyWepRow["arma_id"]), TargetClient.GetRoleplay().CargarArma(MyWepRow));
                                }
                            }
                        }

                        Juego.Chat(Session, "*actualizo las armas de " + Username + "*", 6);
                        TargetClient.SendWhisper("Un STAFF actualizo tus armas", 0);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " actualizo las armas de " + TargetClient.GetHabbo().Username, 0, true);
                        break;
                    }
                case "autos":
                    {
                        // An equipped car is parked before the reload; the comment below explains
                        // the true/false argument.
                        if (TargetClient.GetRoleplay().AutoEquipado != null)
                        {
                            // Rooms whose description has "ciudad" park the car on the target's
                            // tile (true); other rooms park it nowhere (false).
                            if (TargetClient.GetHabbo().CurrentRoom.Description.Contains("ciudad"))
                                Juego.Estacionar(TargetClient, TargetClient.GetHabbo().GetRoomUser(), TargetClient.GetHabbo().CurrentRoom, "", true);
                            else
                                Juego.Estacionar(TargetClient, TargetClient.GetHabbo().GetRoomUser(), TargetClient.GetHabbo().CurrentRoom, "", false);


                            // After parking, the weapon's own Efecto is applied again if one is
                            // equipped; otherwise the effect is reset to 0.
                            if (TargetClient.GetRoleplay().ArmaEquipada != null)
                                TargetClient.GetHabbo().Effects().ApplyEffect(TargetClient.GetRoleplay().ArmaEquipada.Efecto);
                            else
                                TargetClient.GetHabbo().Effects().ApplyEffect(0);

                        }

                        // The old collection is emptied and dropped before the new dictionary is
                        // created inside the query scope.
                        TargetClient.GetRoleplay().MisAutos.Clear();
                        TargetClient.GetRoleplay().MisAutos = null;
                        using (var Mysql = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            TargetClient.GetRoleplay().MisAutos = new System.Collections.Generic.Dictionary<int, RolAutos>();
                            Mysql.SetQuery("SELECT * FROM rol_usuarios_autos WHERE usuario_id = @usuarioid");
                            Mysql.AddParameter("usuarioid", TargetClient.GetHabbo().Id);
                            DataTable MyAutosTable = Mysql.GetTable();
                            if (MyAutosTable != null)
                            {
                                foreach (DataRow MyCarRow in MyAutosTable.Rows)
                                {
                                    // Cars are keyed by auto_id; as with weapons, a duplicate
                                    // auto_id in the rows makes Add throw.
                                    TargetClient.GetRoleplay().MisAutos.Add(Convert.ToInt32(MyCarRow["auto_id"]), TargetClient.GetRoleplay().CargarAuto(MyCarRow));
                                }
                            }
                        }

                        Juego.Chat(Session, "*actualizo los autos de " + Username + "*", 6);
                        TargetClient.SendWhisper("Un STAFF actualizo tus autos", 0);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " actualizo los autos de " + TargetClient.GetHabbo().Username, 0, true);
                        break;
                    }
                case "trabajo":
                case "empleo":
                case "empresa":
                    {
                        // Empresa is cleared first, so it stays null when the user row is missing,
                        // either id is 0, or the company lookup fails.
                        TargetClient.GetRoleplay().Empresa = null;

                        using (var Mysql = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            DataRow EmpleoData = null;
                            int TrabajoId = 0;
                            int TrabajoPuesto = 0;
                            // The job is stored as two ids on the user row, a company id and a
                            // position id, and both must be positive. For example, id_empleo 4
                            // with id_empleo_puesto 0 skips the lookup and leaves Empresa null.
                            Mysql.SetQuery("SELECT id_empleo, id_empleo_puesto FROM rol_usuarios WHERE id = @idusuario");
                            Mysql.AddParameter("idusuario", TargetClient.GetHabbo().Id);
                            EmpleoData = Mysql.GetRow();
                            if (EmpleoData != null)
                            {
                                TrabajoId = Convert.ToInt32(EmpleoData["id_empleo"]);
                                TrabajoPuesto = Convert.ToInt32(EmpleoData["id_empleo_puesto"]);
                                if (TrabajoId > 0 && TrabajoPuesto > 0)
                                {
                                    // The join returns one row only when the position belongs to
                                    // that company, and CargarEmpresas receives both tables'
                                    // columns from that row.
                                    Mysql.SetQuery("SELECT a.*,b.* FROM rol_empresas AS a JOIN rol_empresas_puestos AS b ON (a.id = b.id_empleo) WHERE b.id_empleo = @empleo AND b.id_empleo_puesto = @empleopuesto");
                                    Mysql.AddParameter("empleo", TrabajoId);
                                    Mysql.AddParameter("empleopuesto", TrabajoPuesto);
                                    DataRow DatosEmpleo = Mysql.GetRow();
                                    if (DatosEmpleo != null)
                                    {
                                        TargetClient.GetRoleplay().Empresa = TargetClient.GetRoleplay().CargarEmpresas(DatosEmpleo);
                                    }
                                    else
                                    {
                                        // When no company or position row matches the stored ids,
                                        // the user's job ids are set to 0 so the same pair is not
                                        // looked up again.
                                        Mysql.SetQuery("UPDATE rol_usuarios SET id_empleo = 0, id_empleo_puesto = 0 WHERE id = @idusuario");
                                        Mysql.AddParameter("idusuario", TargetClient.GetHabbo().Id);
                                        Mysql.RunQuery();
                                    }
                                }
                            }
                        }

                        Juego.Chat(Session, "*actualizo el empleo de " + Username + "*", 6);
                        TargetClient.SendWhisper("Un STAFF actualizo tu empleo", 0);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " actualizo el empleo de " + TargetClient.GetHabbo().Username, 0, true);
                        break;
                    }

                case "mafia":
                    {
                        // MiMafia is cleared first and stays null unless both mafia ids are
                        // positive and the mafia row exists.
                        TargetClient.GetRoleplay().MiMafia = null;

                        using (var Mysql = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            DataRow MafiaData = null;
                            int MafiaId = 0;
                            int MafiaPuesto = 0;
                            Mysql.SetQuery("SELECT id_mafia, id_mafia_puesto FROM rol_usuarios WHERE id = @idusuario");
                            Mysql.AddParameter("idusuario", TargetClient.GetHabbo().Id);
                            MafiaData = Mysql.GetRow();
                            if (MafiaData != null)
                            {
                                MafiaId = Convert.ToInt32(MafiaData["id_mafia"]);
                                MafiaPuesto = Convert.ToInt32(MafiaData["id_mafia_puesto"]);
                                if (MafiaId > 0 && MafiaPuesto > 0)
                                {
                                    // Only the mafia row is fetched here; the position id is
                                    // passed to CargarMafia separately, with no lookup of its own.
                                    Mysql.SetQuery("SELECT * FROM rol_mafias WHERE id = @mafia");
                                    Mysql.AddParameter("mafia", MafiaId);
                                    DataRow DatosMafia = Mysql.GetRow();
                                    if (DatosMafia != null)
                                    {
                                        TargetClient.GetRoleplay().MiMafia = TargetClient.GetRoleplay().CargarMafia(DatosMafia, MafiaPuesto);
                                    }
                                    else
                                    {
                                        // A mafia id with no matching row resets both mafia ids on
                                        // the user to 0.
                                        Mysql.SetQuery("UPDATE rol_usuarios SET id_mafia = 0, id_mafia_puesto = 0 WHERE id = @idusuario");
                                        Mysql.AddParameter("idusuario", TargetClient.GetHabbo().Id);
                                        Mysql.RunQuery();
                                    }
                                }
                            }
                        }

                        Juego.Chat(Session, "*actualizo la mafia de " + Username + "*", 6);
                        TargetClient.SendWhisper("Un STAFF actualizo tu mafia", 0);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " actualizo la mafia de " + TargetClient.GetHabbo().Username, 0, true);
                        break;
                    }
                default:
                    // Unknown categories only whisper the caller; nothing is cleared or reloaded.
                    Session.SendWhisper("No se encontro la sección espesificada.", 0);
                    break;
            }
        }
    }
}
