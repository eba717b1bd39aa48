/*
 * Empty subclasses that give Sklad and WarningReport DTO types to serve as AutoMapper targets.
 */
namespace LorvaTec.Application.Sklads.Dto
{
    public class SkladDto: Models.Entities.Sklad
    {
    }
    public class WarningReportDto: Models.Entities.WarningReport
    {
    }
}
