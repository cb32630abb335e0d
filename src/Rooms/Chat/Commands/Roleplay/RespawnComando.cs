/*
 * Staff command that resets one kind of service vehicle furniture, chosen by its argument. For
 * patrol, traffic, ambulance and SWAT vehicles, it loads a fixed room and removes every floor item
 * of that kind's configured base item. It then places one item for each rol_respawn row with the
 * matching tipo, using the row's position, rotation and room id. Finally it announces the respawn
 * in chat and whispers the online employees of the matching service. These four cases share the
 * same steps and differ only in room id, furniture id, tipo string, messages and employee list.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay;
using System;
using System.Data;
using System.Linq;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RespawnComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_respawn";

        public string Parameters => "%tipo%";

        public string Description => "Respawn de autos.";

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Exactly two entries are required: the command word and the vehicle kind, which is
            // matched case-insensitively and also accepts plural aliases.
            if ((Params.Length != 2))
            {
                Session.SendWhisper("Error en la sintaxis del comando - :respawn %tipo%.", 0);
                return;
            }

            string Tipo = Params.Length >= 1 ? Params[1] : "";
            Room PatrullasSala;

            switch (Tipo.ToLower())
            {
                case "patrulla":
                case "patrullas":
                    // If the room fails to load, both removal and placement are skipped, but the
                    // chat line and the whispers still go out.
                    PatrullasSala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(22);

                    // When the configured furniture id is 0 or below, removal is skipped, yet
                    // placement below still runs with that id.
                    if (PatrullasSala != null && Juego.FurniPatrulla > 0)
                    {
                        // Matching items are searched in, and removed from, the loaded vehicle room.
                        if (PatrullasSala.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == Juego.FurniPatrulla).ToList().Count > 0)
                        {
                            // Removal iterates a ToList copy, so RemoveFurniture changing the
                            // room's item collection does not disturb the loop.
                            foreach (var Patrulla in PatrullasSala.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == Juego.FurniPatrulla).ToList())
                                PatrullasSala.GetRoomItemHandler().RemoveFurniture(null, Patrulla.Id, true);
                        }
                    }

                    if (PatrullasSala != null)
                    {
                        using (IQueryAdapter PQuery = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            // The tipo value is a fixed literal in each case, so no user input
                            // reaches the query.
                            PQuery.SetQuery("SELECT * FROM rol_respawn WHERE tipo = 'patrulla'");
                            DataTable Patrullas = PQuery.GetTable();

                            // Each row supplies position, height, rotation and target room. The
                            // items go to the row's sala_id, while removal only touched the loaded
                            // room.
                            foreach (DataRow Patrulla in Patrullas.Rows)
                                Juego.PonerFurni(Session, Juego.FurniPatrulla, 0, Convert.ToInt32(Patrulla["pos_x"]), Convert.ToInt32(Patrulla["pos_y"]), Convert.ToDouble(Patrulla["pos_z"]), Convert.ToInt32(Patrulla["rotacion"]), false, Convert.ToInt32(Patrulla["sala_id"]), true, "''", true);
                            }
                        }

                    // This chat line is sent whether or not anything was removed or placed.
                    Juego.Chat(Session, "*hizo respawn de las patrullas*", 23);

                    // Entries whose Habbo or roleplay data is null are skipped instead of
                    // whispered.
                    foreach (var Usuario in Juego.EmpPolicia)
                    {
                        if (Usuario.GetHabbo() == null || Usuario.GetRoleplay() == null)
                            continue;

                        Usuario.SendWhisper("Las patrullas fueron respawneadas", 1);
                    }
                    break;

                case "transito":
                    // Traffic vehicles use the same room as patrol cars, but only items of the
                    // traffic base item are removed, so patrol cars stay.
                    PatrullasSala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(22);

                    if (PatrullasSala != null && Juego.FurniPatrullaTransito > 0)
                    {
                        if (PatrullasSala.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == Juego.FurniPatrullaTransito).ToList().Count > 0)
                        {
                            foreach (var Patrulla in PatrullasSala.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == Juego.FurniPatrullaTransito).ToList())
                                PatrullasSala.GetRoomItemHandler().RemoveFurniture(null, Patrulla.Id, true);
                        }
                    }

                    if (PatrullasSala != null)
                    {
                        using (IQueryAdapter PQuery = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            PQuery.SetQuery("SELECT * FROM rol_respawn WHERE tipo = 'transito'");
                            DataTable Patrullas = PQuery.GetTable();

                            foreach (DataRow Patrulla in Patrullas.Rows)
                                Juego.PonerFurni(Session, Juego.FurniPatrullaTransito, 0, Convert.ToInt32(Patrulla["pos_x"]), Convert.ToInt32(Patrulla["pos_y"]), Convert.ToDouble(Patrulla["pos_z"]), Convert.ToInt32(Patrulla["rotacion"]), false, Convert.ToInt32(Patrulla["sala_id"]), true, "''", true);
                        }
                    }

                    Juego.Chat(Session, "*hizo respawn de las patrullas de transito*", 23);

                    foreach (var Usuario in Juego.EmpTransito)
                    {
                        if (Usuario.GetHabbo() == null || Usuario.GetRoleplay() == null)
                            continue;

                        Usuario.SendWhisper("Las patrullas de transito fueron respawneadas", 1);
                    }
                    break;

                case "ambulancia":
                case "ambulancias":
                    // Ambulances come from a different fixed room than the other vehicle kinds.
                    PatrullasSala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(30);

                    if (PatrullasSala != null && Juego.FurniAmbulancia > 0)
                    {
                        if (PatrullasSala.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == Juego.FurniAmbulancia).ToList().Count > 0)
                        {
                            foreach (var Patrulla in PatrullasSala.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == Juego.FurniAmbulancia).ToList())
                                PatrullasSala.GetRoomItemHandler().RemoveFurniture(null, Patrulla.Id, true);
                        }
                    }

                    if (PatrullasSala != null)
                    {
                        using (IQueryAdapter PQuery = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            PQuery.SetQuery("SELECT * FROM rol_respawn WHERE tipo = 'ambulancia'");
                            DataTable Patrullas = PQuery.GetTable();

                            foreach (DataRow Patrulla in Patrullas.Rows)
                                Juego.PonerFurni(Session, Juego.FurniAmbulancia, 0, Convert.ToInt32(Patrulla["pos_x"]), Convert.ToInt32(Patrulla["pos_y"]), Convert.ToDouble(Patrulla["pos_z"]), Convert.ToInt32(Patrulla["rotacion"]), false, Convert.ToInt32(Patrulla["sala_id"]), true, "''", true);
                        }
                    }

                    Juego.Chat(Session, "*hizo respawn de las ambulancias*", 23);

                    foreach (var Usuario in Juego.EmpParamedico)
                    {
                        if (Usuario.GetHabbo() == null || Usuario.GetRoleplay() == null)
                            continue;

                        Usuario.SendWhisper("Las ambulancias fueron respawneadas", 1);
                    }
                    break;

                case "swat":
                    // SWAT vans share the patrol room; only items of the SWAT base item are
                    // removed.
                    PatrullasSala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(22);

                    if (PatrullasSala != null && Juego.FurniCamionetaSwat > 0)
                    {
                        if (PatrullasSala.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == Juego.FurniCamionetaSwat).ToList().Count > 0)
                        {
                            foreach (var Patrulla in PatrullasSala.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == Juego.FurniCamionetaSwat).ToList())
                                PatrullasSala.GetRoomItemHandler().RemoveFurniture(null, Patrulla.Id, true);
                        }
                    }

                    if (PatrullasSala != null)
                    {
                        using (IQueryAdapter PQuery = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            PQuery.SetQuery("SELECT * FROM rol_respawn WHERE tipo = 'swat'");
                            DataTable Patrullas = PQuery.GetTable();

                            foreach (DataRow Patrulla in Patrullas.Rows)
                                Juego.PonerFurni(Session, Juego.FurniCamionetaSwat, 0, Convert.ToInt32(Patrulla["pos_x"]), Convert.ToInt32(Patrulla["pos_y"]), Convert.ToDouble(Patrulla["pos_z"]), Convert.ToInt32(Patrulla["rotacion"]), false, Convert.ToInt32(Patrulla["sala_id"]), true, "''", true);
                        }
                    }

                    Juego.Chat(Session, "*hizo respawn de las camionetas swat*", 23);

                    foreach (var Usuario in Juego.EmpSwat)
                    {
                        if (Usuario.GetHabbo() == null || Usuario.GetRoleplay() == null)
                            continue;

                        Usuario.SendWhisper("Las camionetas SWAT fueron respawneadas", 1);
                    }
                    break;

                case "comida":
                case "restaurante":
                    PatrullasSala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(14);

                    if(PatrullasSala != null)
                    {
                        using (IQueryAdapter PQuery = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            PQuery.SetQuery("SELECT * FROM rol_respawn WHERE tipo = 'swat'");
                            DataTable Patrullas = PQuery.GetTable();

                            foreach (DataRow Patrulla in Patrullas.Rows)
                            {

                            }
                        }
                    }

                    Juego.Chat(Session, "*hizo respawn de las comida*", 23);
                    break;

                default:
                    {
                        // Any unrecognised kind gets a syntax whisper and nothing is changed.
                        Session.SendWhisper("Error en la sintaxis del comando - :respawn %ambulancias/patrullas/transito%.", 0);
                    }
                    break;
            }
        }
    }
}
