CREATE DATABASE [WelsaLorAUS];
GO
USE [WelsaLorAUS];
GO
CREATE TABLE [dbo].[Brand] (
    [Id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BrandName] NVARCHAR(100) NULL,
    [IsDefault] BIT NOT NULL
);
GO
CREATE TABLE [dbo].[ColumnType] (
    [Id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Description] NVARCHAR(100) NULL,
    [MinContentWidth] INT NOT NULL,
    [MaxContentWidth] INT NOT NULL,
    [ContentEffect] NVARCHAR(100) NULL
);
GO
CREATE TABLE [dbo].[Content] (
    [Id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ContentString] NVARCHAR(100) NULL,
    [Description] NVARCHAR(100) NULL,
    [ForeColor] NVARCHAR(100) NULL,
    [BackColor] NVARCHAR(100) NULL,
    [TextEffect] NVARCHAR(100) NULL,
    [IsCustom] BIT NOT NULL,
    [ColumnTypeId] INT NOT NULL,
    [BrandId] INT NOT NULL,
    [Owner] NVARCHAR(100) NULL,
    CONSTRAINT [FK_Content_Brand] FOREIGN KEY ([BrandId]) REFERENCES [dbo].[Brand] ([Id]),
    CONSTRAINT [FK_Content_ColumnType] FOREIGN KEY ([ColumnTypeId]) REFERENCES [dbo].[ColumnType] ([Id])
);
GO
CREATE TABLE [dbo].[Label] (
    [Id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LabelName] NVARCHAR(100) NULL,
    [HorizontalPadding] INT NOT NULL,
    [VerticalPadding] INT NOT NULL,
    [Height] INT NOT NULL
);
GO
CREATE TABLE [dbo].[SectionEffect] (
    [Id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Effect] NVARCHAR(100) NULL
);
GO
CREATE TABLE [dbo].[LabelSection] (
    [Id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Section] NVARCHAR(100) NULL,
    [Width] INT NOT NULL,
    [LabelId] INT NOT NULL,
    [SectionEffectId] INT NOT NULL,
    CONSTRAINT [FK_LabelSection_Label] FOREIGN KEY ([LabelId]) REFERENCES [dbo].[Label] ([Id]),
    CONSTRAINT [FK_LabelSection_SectionEffect] FOREIGN KEY ([SectionEffectId]) REFERENCES [dbo].[SectionEffect] ([Id])
);
GO
INSERT INTO [dbo].[SectionEffect] ([Effect]) VALUES (N'Regular'), (N'Bold'), (N'Italic'), (N'Underline'), (N'Strikeout');
GO
