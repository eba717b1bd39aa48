/*
 * Registers five one-way AutoMapper maps from proof-reading commands and DTOs onto the
 * ProofReadingSummary and ProofReading entities that IProofReading methods accept. No maps in the
 * reverse direction are defined here.
 */
using AutoMapper;
using LorvaTec.Application.ProofReadings.Commands;
using LorvaTec.Application.ProofReadings.Dtos;

namespace LorvaTec.Application.MappingProfiles
{
    class ProofReadingProfile : Profile
    {
		public ProofReadingProfile()
		{
			CreateMap< CreateOneProofCommand,Models.Entities.ProofReadingSummary>();
			CreateMap< InsertOneProductCommand, Models.Entities.ProofReading>();
			CreateMap<ProofSummaryDto, Models.Entities.ProofReadingSummary>();
			CreateMap< UpdateDetailCommand, Models.Entities.ProofReading>();
			CreateMap<ProofReadingDetailDto, Models.Entities.ProofReading>();
			
		}
    }
}
