/*
 * Handles shop purchases by product name, and the only product it recognizes is the fishing rod,
 * given as "cana" or "caña". Execute checks the argument count, blocks players on job or vehicle
 * duty and applies the "comprar_tienda" cooldown. It then looks up the rod's weapon definition by
 * the key "cana" and sells it once per player for its credit cost. Any other product name does
 * nothing except set the 30 cooldown.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Armas = Plus.HabboHotel.Roleplay.Armas;
    class ComprarTiendaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_ventas_comprar_tienda"; }
        }

        public string Parameters
        {
            get { return "%producto%"; }
        }

        public string Description
        {
            get { return "Comprar un producto de la tienda."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :comprartienda %producto%");
                return;
            }

            if (Session.GetRoleplay().Trabajando || Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
            {
                Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
                return;
            }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("comprar_tienda"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("comprar_tienda", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["comprar_tienda"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["comprar_tienda"] + "/30]", 1);
                return;
            }

            // Both spellings lead to the same lookup key "cana".
            if (Params[1] == "cana" || Params[1] == "caña")
            {
                // A null definition means the weapon manager returned nothing for "cana"; the
                // player is told to contact administration and no cooldown is set.
                Armas.EstructuraArma Arma = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("cana");
                if (Arma == null)
                {
                    Session.SendWhisper("Hay un error al comprar este producto, contacta con la administración.");
                    return;
                }
                // A rod already held blocks a second purchase.
                if (Session.GetRoleplay().MisArmas.ContainsKey(Arma.Id))
                {
                    Session.SendWhisper("Ya tienes este producto.");
                    return;
                }
                // Buying is allowed when credits equal the cost exactly; a cost of 200 with 200
                // credits leaves 0.
                if (Arma.CostoCreditos > Session.GetHabbo().Credits)
                {
                    Session.SendWhisper("No tienes el dinero suficiente para comprar este producto.");
                    return;
                }
                // Credits are taken and refreshed before the rod is added with AgregarArma.
                Session.GetHabbo().Credits -= Arma.CostoCreditos;
                Session.GetRoleplay().ActualizarCreditos();
                HabboHotel.Roleplay.Juego.Chat(Session, "*compro una caña de pescar*", 6);
                Session.GetRoleplay().AgregarArma(Arma, true);
                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1, false);
            }
            // The early returns above skip this, but an unknown product name reaches it, so a typo
            // still starts the 30 wait.
            Session.GetRoleplay().MultiplesColisiones["comprar_tienda"] = 30;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
