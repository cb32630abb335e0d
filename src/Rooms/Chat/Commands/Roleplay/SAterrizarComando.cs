/*
 * Lands the player's current plane and parks it on their tile in a hangar room. After room, state
 * and flight checks and a 15-count cooldown, it queries rol_usuarios_aviones for a plane already
 * parked in the same room at exactly the same X, Y and Z. If one is found, it refuses. Otherwise
 * it posts the landing message and passes the parking to Juego.Estacionar with the avion type.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms.Chat.Commands;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class SAterrizarComando : IChatCommand
    {

        public string PermissionRequired => "comando_aviones_saterrizar";

        public string Parameters => "";

        public string Description => "Aterrizar avion.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {

            // Landing is allowed only where the room description contains hangar.
            if (!Room.Description.Contains("hangar"))
            {
                Session.SendWhisper("En esta sala no se puede estacionar.", 1);
            }
            else if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.", 1);
            }
            else if (!Session.GetRoleplay().Volando || Session.GetRoleplay().AvionEquipado == null)
            {
                Session.SendWhisper("No estas volando.", 1);
            }
            else
            {
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("aterrizar"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("aterrizar", 0);
                }
                if (Session.GetRoleplay().MultiplesColisiones["aterrizar"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["aterrizar"] + "/15]", 1);
                }
                else
                {
                    RoomUser User = Session.GetHabbo().GetRoomUser();
                    // The parameterised query matches room and exact X, Y and Z. The using block
                    // disposes the connection even on the early return.
                    using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                    {
                        dbClient.SetQuery("SELECT * FROM rol_usuarios_aviones WHERE sala_id = @furni_sala AND pos_x = @furni_x AND pos_y = @furni_y AND pos_z = @furni_z");
                        dbClient.AddParameter("furni_x", User.X);
                        dbClient.AddParameter("furni_y", User.Y);
                        dbClient.AddParameter("furni_z", User.Z);
                        dbClient.AddParameter("furni_sala", Session.GetHabbo().CurrentRoomId);
                        System.Data.DataRow Row = dbClient.GetRow();
                        if (Row != null)
                        {
                            Session.SendWhisper("Ya hay un avion estacionado aqui.", 1);
                            return;
                        }
                    }
                    // The landing message is posted before Estacionar, and the cooldown is set
                    // only after a landing goes through.
                    Juego.Chat(Session, "*aterrizo y estaciono su " + Session.GetRoleplay().AvionEquipado.Avion + "*", 25);
                    Juego.Estacionar(Session, User, Room, "avion", false);
                    Session.GetRoleplay().MultiplesColisiones["aterrizar"] = 15;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
            }
        }
    }
}
