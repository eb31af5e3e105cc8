/// <summary>
/// シェアボタンを押した場所の種類
/// </summary>
public enum ShareLocation
{
    // Titileから。
    Title,
    // リザルトから。
    Result,
    // リザルトで捕球成功できた場合。
    Clear,
    // リザルトで落下してしまった場合。
    Miss
}
