/*
 * MediatR request carrying the old and new table ids as strings; answers with a bool.
 */
using MediatR;

namespace LorvaTec.Application.Shops.Commands
{
    public class UpdateNickNameCommand:IRequest<bool>
    {
        public string OldTableId { get; set; }
        public string NewTableId { get; set; }
    }
}
