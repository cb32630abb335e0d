using Plus.HabboHotel.GameClients;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Items.Interactor
{
    /// <summary>
    /// Letrero de un terreno (rol_casas.item_id): el doble clic le muestra a la página el contrato
    /// de propiedad, cuyo botón de compra manda "Comprar Terreno".
    /// </summary>
    class InteractorLetrero : IFurniInteractor
    {
        public void OnPlace(GameClient Session, Item Item)
        {
        }

        public void OnRemove(GameClient Session, Item Item)
        {
        }

        public void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights)
        {
            ContratoDePropiedad.MostrarContrato(Session, Item.Id);
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
