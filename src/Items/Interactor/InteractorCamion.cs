/*
 * Lets a working employee board the official vehicle that matches the double-clicked item, while
 * placing, removing and wired triggers do nothing. OnTrigger maps the item to a job and checks for
 * the right or for that job plus an active shift. It walks the player over when the distance check
 * fails and refuses anyone already in any vehicle. Otherwise it sets one vehicle flag on the
 * player's Rol and posts an emote.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Items.Interactor
{
    /// <summary>
    /// Los autos oficiales (rol.furni.ambulancia, patrulla, camioneta_swat, patrulla_transito,
    /// camioneta_valores, camion_basura y camion_bomberos): con un doble clic el empleado que está
    /// trabajando sube al auto de su empleo; :estacionarse o el fin del turno lo bajan.
    /// </summary>
    class InteractorCamion : IFurniInteractor
    {
        public void OnPlace(GameClient Session, Item Item)
        {
        }

        public void OnRemove(GameClient Session, Item Item)
        {
        }

        public void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights)
        {
            Rol Datos = Session.GetRoleplay();
            RoomUser Usuario = Session.GetRoomUser();
            // Any base item not matched earlier falls through to "valores". A patrol item, for
            // example, yields "policia".
            string Empleo = Item.BaseItem == Juego.FurniAmbulancia ? "paramedico" : Item.BaseItem == Juego.FurniPatrulla ? "policia"
                : Item.BaseItem == Juego.FurniCamionetaSwat ? "swat" : Item.BaseItem == Juego.FurniPatrullaTransito ? "transito"
                : Item.BaseItem == Juego.FurniCamionBasura ? "basura" : Item.BaseItem == Juego.FurniCamionBomberos ? "bomberos" : "valores";
            if (Usuario == null)
                return;

            // Holders of the "comandos_empresas" right skip both the job check and the working
            // check.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && !(Juego.EmpleoPermiso(Session, Empleo) && Datos.Trabajando))
            {
                Session.SendWhisper("Solo los empleados que estan trabajando pueden usar este camion.", 1);
                return;
            }
            if (!Datos.DistanciaItem(Session.GetHabbo().CurrentRoom, Item.BaseItem, 1))
            {
                // The player is only walked to the square in front, so a second double-click is
                // needed to board.
                Usuario.MoveTo(Item.SquareInFront);
                return;
            }
            // Any vehicle flag, including driving or flying, blocks boarding, so this handler
            // never adds a second vehicle.
            if (Datos.Conduciendo || Datos.Volando || Datos.Ambulancia || Datos.Patrulla || Datos.CamionSwat || Datos.PatrullaTransito
                || Datos.CamionValores || Datos.CamionBasura || Datos.CamionBomberos)
            {
                Session.SendWhisper("Ya estas en un vehiculo.", 1);
                return;
            }

            // All seven flags are assigned from Empleo, so exactly one of them ends up true.
            Datos.Ambulancia = Empleo == "paramedico";
            Datos.Patrulla = Empleo == "policia";
            Datos.CamionSwat = Empleo == "swat";
            Datos.PatrullaTransito = Empleo == "transito";
            Datos.CamionBasura = Empleo == "basura";
            Datos.CamionBomberos = Empleo == "bomberos";
            Datos.CamionValores = Empleo == "valores";
            Juego.Chat(Session, "*se sube al auto oficial (" + Item.GetBaseItem().PublicName + ")*", 25);
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
