namespace Models.App
{
}
