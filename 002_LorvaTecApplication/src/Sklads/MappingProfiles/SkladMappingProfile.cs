/*
 * Registers the Sklad maps that the Sklads handlers rely on. Commands become entities or records
 * before repository calls, and entities become DTOs on the way out, as in
 * WarningStockCommandHandler.
 */
using AutoMapper;
using LorvaTec.Application.Sklads.Commands;
using LorvaTec.Application.Sklads.Dto;
using Models.Entities;

namespace LorvaTec.Application.Sklads.MappingProfiles
{
    public class SkladMappingProfile:Profile
    {
        public SkladMappingProfile()
        {
            CreateMap<CreateSkladCommand,Sklad>(); 
            CreateMap<UpdateSkladCommand,Sklad>();
            CreateMap<NewArrivalCommand, NewArrivals>();
            CreateMap<Sklad, SkladDto>();
            CreateMap<WarningReport, WarningReportDto>();
            CreateMap<SaveAllocateResultCommand, Models.App.AllocateRecords>();
        }
    }
}
