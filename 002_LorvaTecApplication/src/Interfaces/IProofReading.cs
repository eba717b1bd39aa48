/*
 * The proof-reading contract over the ProofReadingSummary and ProofReading entities.
 * ProofReadingProfile maps commands and DTOs onto those types before they reach these methods, and
 * most of the operations return a string.
 */
using LorvaTec.Application.ProofReadings.Dtos;
using Models.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorvaTec.Application.Interfaces
{
    public interface IProofReading
    {
		/// <summary>
		/// Callers may leave out Id, which then defaults to 0.
		/// </summary>
		Task<List<ProofSummaryDto>> GetAll(int Id = 0);

		Task<string> CreateNewProofReading(ProofReadingSummary newProof);

		Task<string> InsertOneProduct(ProofReading oneProduct);

		Task<string> UpdateOneDetail(ProofReading oneProduct);

		Task<string> UpdateOneSummary(ProofReadingSummary summary);

		Task<string> DeleteOne(int documentId);

		Task<string> DeleteOneProduct(int documentId, int Id);

		Task<ProofSummaryDto> GetOne(int ProofId);

		Task <List<ProofReadingDetailDto>>GetDetailByBarcode(string barcode);
	}
}
