/*
 * Registers the AutoMapper map that InsertOneRecordCommandHandler uses to copy commands into
 * Inventory entities.
 */
using AutoMapper;
using LorvaTec.Application.Inventory.Commands;

namespace LorvaTec.Application.MappingProfiles
{
    public class InventoryMappingProfile: Profile
    {
        public InventoryMappingProfile()
        {
            CreateMap<InsertOneRecordCommand, Models.Entities.Inventory>();
        }
    }
}
